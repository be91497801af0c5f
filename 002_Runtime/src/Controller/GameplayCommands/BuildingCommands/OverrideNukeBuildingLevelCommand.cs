using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// StrangeIoC fills the private [Inject] properties before Execute runs, so only the injector
    /// writes them. It opens the nuke at level 1 the first time and starts its tutorial.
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
            // The first time the nuke opens, it is set to level 1 and its tutorial starts.
            if (hqBuildingVo.buildingType != Runtime.Enums.BuildingType.NUKE_BUILDING || !hqBuildingVo.IsUnlocked || hqBuildingVo.buildingStatsVo.buildingLevel > 0) return;
            hqBuildingVo.buildingStatsVo.buildingLevel = 1;
            modelSignals.OnHqBuildingUpdated.Dispatch(hqBuildingVo);
            tutorialSignals.UseNukeTutorial.Dispatch();
        }
    }
}
