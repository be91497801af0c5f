using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.Unlock;
using Runtime.Signals;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Builds the headquarters buildings from the HQ config, the entity data and the price table,
    /// adds them to the runtime HQ model and reports them loaded.
    /// </summary>
    public class LoadHeadQuartersFromConfig : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IHqPriceConfigModel hqPriceConfigModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private IBuildingUnlockHistoryModel buildingUnlockHistoryModel { get; set; }
        [Inject] private IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private  ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        
        /// <summary>
        /// A building already in the model (loaded from a save) keeps its state, since the model
        /// ignores a second building with the same id.
        /// </summary>
        public override void Execute()
        {
            foreach (var placement in runtimeHqModel.GetConfig.buildingPlacements)
            {
                // A copy of the entity data, of its own building class.
                var entityData = entityDataModel.GetDataFor(placement.buildingPoolKey);
                var hqBuildingVo = (HqBuildingVo)JsonUtility.FromJson(JsonUtility.ToJson(entityData), entityData.GetType());
                hqBuildingVo.id = placement.placementName;
                hqBuildingVo.poolKey = placement.buildingPoolKey;
                hqBuildingVo.cachedPosition = placement.localPosition;
                hqBuildingVo.cachedRotation = placement.localRotation;
                hqBuildingVo.cachedScale = placement.localScale;
                hqBuildingVo.buildingStatsVo = (BuildingStatsVo)placement.buildingStatsVo.Clone();
                if (hqPriceConfigModel.GetAllPriceFor(hqBuildingVo.buildingType, out var prices))
                    hqBuildingVo.buildingStatsVo.levelPrices = prices;
                if (buildingUnlockHistoryModel.HasUnlockedBuilding(hqBuildingVo.id))
                    hqBuildingVo.buildingStatsVo.shouldBeUnlocked = true;
                runtimeHqModel.AddBuilding(hqBuildingVo);
            }

            modelSignals.OnHqBuildingsLoaded.Dispatch(runtimeHqModel.AllHqBuildings);
        }
    }
}
