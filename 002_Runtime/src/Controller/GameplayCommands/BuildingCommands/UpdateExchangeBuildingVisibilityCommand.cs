/*
 * Ties the exchange building's visibility to its unlocked state, and does nothing when the
 * headquarters has no exchange building.
 */
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdateExchangeBuildingVisibilityCommand : MVCCommand
    {
        [Inject] private Model.Player.IPlayerModel playerModel { get; set; }
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private Model.Level.ILevelConfigDataModel levelConfigDataModel { get; set; }

        public override void Execute()
        {
            // The exchange shows once it is unlocked.
            var exchange = runtimeHqModel.GetBuildingByType(Enums.BuildingType.EXCHANGE_BUILDING);
            // Overwrites shouldBeVisible directly and sends no update signal, so an exchange that
            // is not unlocked is hidden even if it was visible.
            if (exchange != null) exchange.buildingStatsVo.shouldBeVisible = exchange.IsUnlocked;
        }
    }
}
