using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Sirenix.Serialization;
using Runtime.Signals;
using MVC.Base.Runtime.Concrete.Controller;
using Sirenix.OdinInspector;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Command that takes an injected headquarters building as its parameter, along with signals
    /// and models. Execute currently performs no action, so running this command changes no state.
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
        }

        #endregion
    }
}
