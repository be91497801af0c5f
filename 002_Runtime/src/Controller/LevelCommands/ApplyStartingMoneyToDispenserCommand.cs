/*
 * Sets the currencies of the dispenser HQ building to the starting money of the level config that
 * levelConfigDataModel gives for the player's current level index. The config is looked up only
 * after the HQ model is known to hold buildings. The new list is written into the building's value
 * object, and that value object is then stored back into AllHqBuildings.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using System.Collections.Generic;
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
            // With no buildings, the command returns without reading the level or player models.
            if (runtimeHqModel.AllHqBuildings.Count>0)
            {
                var level = levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex);

                // FindIndex picks the first building whose buildingType is DISPENSER, so any later
                // dispenser keeps its money.
                var index = runtimeHqModel.AllHqBuildings.FindIndex(x => x.buildingType == BuildingType.DISPENSER);
                var hqBuildingVo = runtimeHqModel.AllHqBuildings[index];
                var money = level.startingMoney;
                // The dispenser's wallet gets its own copy of the level's starting money.
                hqBuildingVo.currencyVo.currencies = money.currencies.ConvertAll(item => new CurrencyItemVo { currencyType = item.currencyType, amount = item.amount });
                // Stores the updated value object back at the same index so that AllHqBuildings
                // holds the new currencies.
                runtimeHqModel.AllHqBuildings[index] = hqBuildingVo;
            }
        }
    }
}
