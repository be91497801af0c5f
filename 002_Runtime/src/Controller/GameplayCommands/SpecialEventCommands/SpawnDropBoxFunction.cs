using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.EntityData;
using Runtime.Model.RuntimeBuildingModel;
using UnityEngine;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    /// <summary>
    /// Function that makes a drop box at the position holding count grey dog tags, adds it to the
    /// buildings and returns it.
    /// </summary>
    public class SpawnDropBoxFunction : MVCFunction<BuildingVo, Vector3, int>
    {
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private IRuntimeBuildingModel runtimeBuildingModel { get; set; }

        public override BuildingVo Execute(Vector3 position, int count)
        {
            var dropBoxVo = ((DropBoxBuildingVo)entityDataModel.GetDataFor(PoolKey.Building_DropBox_1)).CloneNewInstance();
            dropBoxVo.poolKey = PoolKey.Building_DropBox_1;
            dropBoxVo.cachedPosition = position;
            dropBoxVo.currencyVo = new Data.ValueObject.Wrapper.CurrencyVo(CurrencyType.DOG_TAG_GREY, count);
            runtimeBuildingModel.AddBuilding(dropBoxVo);
            return dropBoxVo;
        }
    }
}
