using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Sirenix.Serialization;
using Runtime.Signals;
using MVC.Base.Runtime.Concrete.Controller;
using Sirenix.OdinInspector;
using Runtime.Definitions;
using Runtime.Definitions.Weapon;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Command that takes an injected headquarters building as its parameter, along with signals
    /// and models. It opens the airport at level 1 the first time and starts its tutorial.
    /// </summary>
    public class OverrideAirportBuildingLevelCommand : MVCCommand
    {
        #region Parameters

        [Inject]
        private HqBuildingVo hqBuildingVo { get; set; }
        
        [Inject]
        private ModelSignals modelSignals { get; set; }
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private TutorialSignals tutorialSignals { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }

        #endregion

        #region Execution

        public override void Execute()
        {
            // The first time the airport opens, it is set to level 1 and its tutorial starts.
            if (hqBuildingVo.buildingType != Runtime.Enums.BuildingType.AIRPORT_BUILDING || !hqBuildingVo.IsUnlocked || hqBuildingVo.buildingStatsVo.buildingLevel > 0) return;
            hqBuildingVo.buildingStatsVo.buildingLevel = 1;
            modelSignals.OnHqBuildingUpdated.Dispatch(hqBuildingVo);
            tutorialSignals.UseAirportTutorial.Dispatch();
        }

        #endregion
    }
}
