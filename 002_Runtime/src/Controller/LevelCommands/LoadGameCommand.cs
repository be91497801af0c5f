using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command for loading saved progress into the unit, headquarters, building, player, stack,
    /// level and analytics models.
    /// </summary>
    public class LoadGameCommand : MVCCommand
    {
        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private IRuntimeBuildingModel runtimeBuildingModel { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private IUnitStackModel unitStackModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject]
        private IAnalyticsModel analyticsModel { get; set; }

        public override void Execute()
        {
            foreach (var model in new ISaveLoad[] { runtimeUnitModel, runtimeHqModel, runtimeBuildingModel, playerModel, unitStackModel, runtimeLevelDataModel, analyticsModel })
                model.Load();
            // A stack counts the units its save brought back, so its tents do not fill it over its capacity.
            foreach (var stackVo in runtimeHqModel.AllHqBuildings.OfType<Data.ValueObject.Wrapper.UnitStackBuildingVo>())
                stackVo.currentCount = unitStackModel.GetAllUnitsIn(stackVo.id).Count;
        }
    }
}
