using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Sirenix.OdinInspector;

namespace Runtime.Controller.LevelCommands
{
    public class ApplyStartingMoneyToDispenserCommand:MVCCommand
    {
        [Inject] IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] IPlayerModel playerModel { get; set; }
        
        public override void Execute()
        {
            // With no buildings nothing is applied; with buildings, a money dispenser must be
            // present, otherwise FindIndex returns -1 and the indexer throws.
            if (runtimeHqModel.HqBuildingVos.Count>0)
            {
                var level = levelConfigDataModel.GetLevelConfig(playerModel.CurrentLevel);

                var index = runtimeHqModel.HqBuildingVos.FindIndex(x => x.Type == HqBuildingType.MoneyDispenser);
                var hqBuildingVo = runtimeHqModel.HqBuildingVos[index];
                hqBuildingVo.Level = level.DispenserModelLevel;
                var money = level.DispenserMoneyValue;
                hqBuildingVo.ContainerItemCount = money;
                // Adds to any existing items rather than replacing them, so running this twice
                // leaves two money entries while ContainerItemCount holds only the last value.
                hqBuildingVo.ContainerItemVos.Add(new ContainerItemVo
                {
                    IsMoney = true,
                    Count =money,
                    Category = ItemCategory.Cube,
                    Color = ItemCubeColor.Default
                });
                // Written back by index in case the vo is a struct, where the edits above would
                // only change a copy.
                runtimeHqModel.HqBuildingVos[index] = hqBuildingVo;
            }
        }
    }
}
