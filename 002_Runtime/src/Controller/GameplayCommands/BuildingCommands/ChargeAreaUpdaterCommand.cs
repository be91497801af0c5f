/*
 * On each update, while the current stacking wrapper allows merging, this hands the
 * current-wrapper role to warp buildings whose warp asset asks for that change and that are
 * attached to the current stacking building. OnInit keeps the command's stacking building and
 * centres its ready particle on its parent.
 */
using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Entity.Misc;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class ChargeAreaUpdaterCommand : BaseUpdaterCommand
    {
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private IUnitStackModel unitStackModel { get; set; }

        private UnitStackingHqBuildingMono _stackingHqBuilding;
        private ParticleSystem _readyParticle;
        
        protected override void OnUpdate()
        {
            if (!unitStackModel.runtimeUnitStackData.currentStackingBuildingWrapper.canMerge)
                return;
            
            // Matches are copied to an array before the loop; when several match, each is assigned
            // in order and the last one stays as the wrapper.
            foreach (HqBuildingVo vo in runtimeHqModel.AllHqBuildings.Where(vo =>
                     {
                         return vo.hasWarp 
                                && (vo.Mono as UnitStackingHqBuildingMono) == unitStackModel.runtimeUnitStackData.currentStackingBuilding 
                                && vo.buildingType == BuildingType.Warp 
                                && (vo.assetData as WarpAssetDataUo).actionType == WarpActionTypes.ChangeCurrentStackingBuildingWrapper;
                     }).ToArray())
            {
                unitStackModel.runtimeUnitStackData.currentStackingBuildingWrapper = vo;
                this.Logger();
            }
        }

        protected override void OnInit()
        {
            _stackingHqBuilding = data.Entity as UnitStackingHqBuildingMono;
            
            _readyParticle = ((ParticleAssetDataUo)data.GetFirstInData(nameof(ParticleAssetDataUo))).particleSystem;
            // An asset without a particle system leaves nothing to place.
            if ( _readyParticle == null)
                return;

            // A zero local position puts the particle at its parent's origin.
            _readyParticle.transform.localPosition = Vector3.zero;
        }
    }
}
