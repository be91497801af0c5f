using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;


namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// The six injected dependencies must each have a binding, or this command cannot be created
    /// when its signal fires.
    /// </summary>
    public class UpdateBuildingVisibilityCommand : MVCCommand
    {
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private Model.Unlock.IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private Model.Player.IPlayerModel playerModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private Model.Headquarters.IBuildingUnlockHistoryModel unlockHistory { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public override void Execute()
        {
        }
    }
}
