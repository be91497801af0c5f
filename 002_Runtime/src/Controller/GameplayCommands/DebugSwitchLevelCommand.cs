/*
 * Shifts the temporary level selection by the injected levelIndex offset and dispatches
 * SetTempLevel. The sum is used only while it is below TempLevelUpToProceed. Otherwise TotalLevel
 * is dispatched instead.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Entity.Units;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;

namespace Runtime.Controller.GameplayCommands
{
    public class DebugSwitchLevelCommand : MVCCommand
    {
        [Inject] private int levelIndex { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }

        public override void Execute()
        {
            var result = playerModel.TempSelectedLevel + levelIndex;
            // With TempSelectedLevel 3, offset 1 and a limit of 5, the value 4 is dispatched. From
            // 4, the sum 5 is not below 5, so TotalLevel is sent.
            if (result < playerModel.TempLevelUpToProceed)
            {
                levelSignals.SetTempLevel.Dispatch(result);
            }
            else
            {
                levelSignals.SetTempLevel.Dispatch(playerModel.TotalLevel);
            }
        }
    }
}
