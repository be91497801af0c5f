using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// StrangeIoC fills the private [Inject] properties before Execute runs, so only the injector
    /// writes them. Execute has no body, so this command changes no state and dispatches no signal.
    /// </summary>
    public class OverrideNukeBuildingLevelCommand : MVCCommand
    {
        [Inject] private HqBuildingVo hqBuildingVo { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private TutorialSignals tutorialSignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
        }
    }
}
