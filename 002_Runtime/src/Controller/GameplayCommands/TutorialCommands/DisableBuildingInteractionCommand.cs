/*
 * Tutorial command whose injected building id and flag choose which building's interactables are
 * locked or unlocked.
 */
namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class DisableBuildingInteractionCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        [Inject]
        private string buildingId { get; set; }
        [Inject]
        private bool shouldBeDisabled { get; set; }
        [Inject]
        private Runtime.Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }

        /// <summary>
        /// Turns the interaction of every interactable of that building off or back on.
        /// </summary>
        public override void Execute()
        {
            // An unknown id and a building with no scene object both come out as null here and end
            // the command with nothing changed.
            var building = runtimeHqModel.GetBuildingById(buildingId)?.gameObjectRef;
            if (building == null) return;
            foreach (var interactable in building.GetComponentsInChildren<Entity.Interaction.IInteractable>())
                interactable.disableInteraction = shouldBeDisabled;
        }
    }
}
