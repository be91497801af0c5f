namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    /// <summary>
    /// Command carrying a building id and a disabled flag with the HQ model.
    /// </summary>
    public class DisableBuildingInteractionCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [Inject]
        private string buildingId { get; set; }
        [Inject]
        private bool shouldBeDisabled { get; set; }
        [Inject]
        private Runtime.Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }

        /// <summary>
        /// The body is empty, so no building is affected.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
