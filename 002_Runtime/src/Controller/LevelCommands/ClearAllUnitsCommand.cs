/*
 * Removes every unit in the Free state from the first HQ building whose Type is DontBuyHqArea,
 * then stores that building back at its index.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Runner;
using Runtime.Model.Unit;
using Sirenix.OdinInspector;

namespace Runtime.Controller.LevelCommands
{
    public class ClearAllUnitsCommand : MVCCommand
    {
        [Inject] IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] IRuntimeHqModel runtimeHqModel { get; set; }
        
        public override void Execute()
        {
            var index = runtimeHqModel.AllHqBuildings.FindIndex(x => x.Type == HqBuildingType.DontBuyHqArea);
            var vo = runtimeHqModel.AllHqBuildings[index];
            // RemoveAll filters in place, so units in any other state stay and keep their order.
            vo.UnitVos.RemoveAll(x=>x.UnitState==UnitState.Free);
            
            runtimeHqModel.AllHqBuildings[index] = vo;
        }
    }
}
