/*
 * Re-announces every headquarters building by dispatching OnHqBuildingUpdated once per building,
 * in the order AllHqBuildings yields them.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;


namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdateAllHqBuildingCommand : MVCCommand
    {
        [Inject] private Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private Model.IGameModel gameModel { get; set; }

        public override void Execute()
        {
            // Dispatches even for unchanged buildings; an empty building collection sends nothing.
            foreach (var building in runtimeHqModel.AllHqBuildings) modelSignals.OnHqBuildingUpdated.Dispatch(building);
        }
    }
}
