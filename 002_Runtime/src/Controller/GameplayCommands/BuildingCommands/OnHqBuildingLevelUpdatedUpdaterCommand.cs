/*
 * Reacts to headquarters building level changes and rank upgrades by updating model state and
 * scene objects. Each building level update runs a fixed sequence of steps. It advances the last
 * openable unlock building index, activates tank units, and copies the building's rank to the
 * player. It then toggles rank-area exteriors and ammo-building weapon displays, replays a
 * scale-in tween on rank-area renderers, and spawns survivors at medic-tent spawn points. A rank
 * upgrade only replays the rank-area tween. Most steps check building type and unlock state and
 * return early when they do not match.
 */
using Runtime.Data.ValueObject;
using UnityEngine;
using System.Collections.Generic;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Model.Rank;
using Runtime.Model.Unit;
using Runtime.Model.Unlock;
using Runtime.Signals;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.EntityData;
using Runtime.Definitions;
using Runtime.Definitions.Weapon;
using Runtime.Enums;
using DG.Tweening;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class OnHqBuildingLevelUpdatedUpdaterCommand : BaseUpdaterCommand
    {
        #region Injects

        [Inject]
        private ModelSignals modelSignals { get; set; }

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        [Inject]
        private IHqUnlockConfigModel hqUnlockConfigModel { get; set; }

        [Inject]
        private IPlayerModel playerModel { get; set; }

        [Inject]
        private IBuildingUnlockHistoryModel unlockHistory { get; set; }

        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        
        [Inject]
        private IRankDataModel rankDataModel { get; set; }
        
        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] 
        private IEntityDataModel entityDataModel { get; set; }

        #endregion

        #region Update

        /// <summary>
        /// Steps run in this order on every dispatch. The list-based steps read AllHqBuildings
        /// after earlier steps have already changed model state, such as
        /// LastOpenableUnlockBuildingId.
        /// </summary>
        private void OnHqBuildingLevelUpdated(HqBuildingVo hqBuildingVo)
        {
            
            UpdateBuildingUpgradeSlotVisibility( runtimeHqModel.AllHqBuildings );
            UpdateTankStacker(hqBuildingVo);
            SyncPlayerRank( hqBuildingVo );
            UpdateVisibility( runtimeHqModel.AllHqBuildings );
            UpdatePlayerMount( hqBuildingVo );
            ChangePlayerWeaponUsingAmmoBuilding( hqBuildingVo );
            UpdateUnlockRankVisual( runtimeHqModel.AllHqBuildings );
            SpawnLifeSaverUnits(hqBuildingVo);
        }

        private void OnRankUpgraded()
        {
            UpdateUnlockRankVisual( runtimeHqModel.AllHqBuildings );
        }

        private void UpdateUnlockRankVisual( List<HqBuildingVo> hqBuildingVos )
        {
            foreach ( HqBuildingVo hqBuildingVo in hqBuildingVos )
            {
                // Locked rank-wall buildings are skipped. Unlocked rank walls and all
                // non-rank-wall buildings go on to the type check.
                if ( hqBuildingVo.IsRankWallHq&& !hqBuildingVo.IsUnlocked ) continue ;
                if (hqBuildingVo.buildingType != BuildingType.RANK_AREA) continue;
                
                foreach ( BaseVo baseVo in hqBuildingVo.ExteriorVo )
                {
                    if ( !baseVo.IsRankAreaRenderer ) continue;
                    Transform goTransform = baseVo.RuntimeGo.transform;
                    // From() tweens the Y scale from 0 back to its current value over 0.4 seconds,
                    // so renderers grow in with an OutBack overshoot. Each call replays this on
                    // every matching renderer, including ones already visible.
                    goTransform.DOScaleY( 0, 0.4f ).From().SetEase( Ease.OutBack );
                }
            }
        }
        private void SyncPlayerRank( HqBuildingVo hqBuildingVo )
        {
            if ( !hqBuildingVo.IsRankIncreaser ) return;
            // Overwrites the player's rank index with the building's CurrentRankValue. Buildings
            // that are not rank increasers leave it unchanged.
            playerModel.playerRankIndex = hqBuildingVo.CurrentRankValue;
        }

        private void ChangePlayerWeaponUsingAmmoBuilding(HqBuildingVo hqBuildingVo)
        {
            if (hqBuildingVo.buildingType != BuildingType.AMMO_BUILDING) return;
            UnitVo playerVo = runtimeUnitModel.GetPlayer();
            // The player's weapon type is read once and compared against each container's device
            // type.
            WeaponType cachedWeaponType = playerVo.weaponType;
            // Only the Primary slot of WeaponVo is used, indexed by the enum's integer value.
            List<BaseVo> weaponContainerBaseVos = hqBuildingVo.WeaponVo[(int)Runtime.Definitions.Weapon.WeaponTypes.Primary];
            
            foreach (BaseVo baseVo in weaponContainerBaseVos)
            {
                // A display is shown only if it matches the player's weapon and the building sits
                // exactly one level below the Primary construction model's level index. For
                // example, with Primary at LevelIndex 3, displays show only while
                // CurrentLevelIndex is 2. With no Primary model, the helper returns -1, so the
                // required index becomes -2.
                bool isActive = baseVo.FireArmsDeviceType == cachedWeaponType 
                               && hqBuildingVo.CurrentLevelIndex == GetLevelIndexOfWeaponType(hqBuildingVo) - 1;
                baseVo.RuntimeGo.SetActive(isActive);
            }

        }

        private void SpawnLifeSaverUnits(HqBuildingVo updatedBuilding)
        {
            if (!updatedBuilding.IsUnlocked) return;
            if (updatedBuilding.buildingType != BuildingType.MEDIC_TENT) return;

            var entityInfo = entityDataModel.AllEntityInformation.GetEntityInfo(0);
            IEntitySpawnerConfig survivorConfig = entityInfo.EntitySpawnerConfig;

            foreach (var survivorSpawnerVO in updatedBuilding.BuildingSpawnerVo.LifeSaveSpawnersVo)
            {
                // The IsSpawned flag makes repeated level updates spawn each survivor only once
                // per spawner. It is set before instantiating.
                if (survivorSpawnerVO.IsSpawned) continue;

                survivorSpawnerVO.IsSpawned = true;

                var survivor = Object.Instantiate(survivorConfig.EntityGo, survivorSpawnerVO.SpawnPoint.position,survivorSpawnerVO.SpawnPoint.rotation);
                // The suffix is the spawner's index, so index 2 gives "UnlockedSurvivor2".
                survivor.name = "UnlockedSurvivor" + survivorSpawnerVO.SpawnIndex;
                survivorSpawnerVO.Entity = survivor;
                survivor.SetActive(true);
            }
        }

        private void UpdateTankStacker(HqBuildingVo hqBuildingVo)
        {
            if (!hqBuildingVo.IsUnlocked) return;
            if (hqBuildingVo.buildingType != BuildingType.TANK_STACK) return;

            runtimeHqModel.ActivateTankHqUnit();
        }

        /// <summary>
        /// Returns the LevelIndex of the first construction model whose type is Primary, or -1 when
        /// there is none.
        /// </summary>
        private int GetLevelIndexOfWeaponType(HqBuildingVo hqBuildingVo)
        {
            foreach (ConstructionModelVo constructionModelVo in hqBuildingVo.ConstructionModelVos)
            {
                if (constructionModelVo.WeaponTypes == WeaponTypes.Primary)
                {
                    return constructionModelVo.LevelIndex;
                }
            }
            return -1;
        }

        private void UpdateVisibility( List<HqBuildingVo> hqBuildingVos )
        {
            foreach ( HqBuildingVo hqBuildingVo in hqBuildingVos )
            {
                // Each building's wall exteriors are shown only on its last completed level while
                // it is unlocked and is a rank wall. For the rank area, every other case hides
                // them.
                bool isActive = hqBuildingVo.IsItLastCompletedBuildingLevel
                                && hqBuildingVo.IsUnlocked
                                && hqBuildingVo.IsRankWallHq;

                // isActive is computed for every building but only applied to rank-area buildings.
                if ( hqBuildingVo.buildingType != BuildingType.RANK_AREA ) continue;

                foreach ( BaseVo baseVo in hqBuildingVo.ExteriorVo )
                {
                    baseVo.RuntimeGo.SetActive( isActive );
                }
                
            }
        }

        private void UpdateBuildingUpgradeSlotVisibility( List<HqBuildingVo> hqBuildingVos )
        {
            // The list is indexed directly with LastOpenableUnlockBuildingId, so that id must be a
            // valid index into AllHqBuildings.
            HqBuildingVo hqBuildingVo = hqBuildingVos[runtimeHqModel.LastOpenableUnlockBuildingId];

            // The id advances by at most one per call, only when the current building has
            // completed its max level, and never past the last index. For example, with 5
            // buildings an id of 4 stays at 4.
            if ( hqBuildingVo.IsMaxLevelCompleted && runtimeHqModel.LastOpenableUnlockBuildingId < hqBuildingVos.Count - 1 )
            {
                runtimeHqModel.LastOpenableUnlockBuildingId++;
            }
        }

        private void UpdatePlayerMount( HqBuildingVo hqBuildingVo )
        {
            if ( !hqBuildingVo.IsUnlocked ) return;
            if ( hqBuildingVo.buildingType != BuildingType.MOUNT_BUILDING ) return;

        }

        #endregion


        protected override void OnInit()
        {
            // Both handlers are wrapped by the base class's CoolDown before subscribing.
            modelSignals.OnHqBuildingLevelUpdated.AddListener( CoolDown<HqBuildingVo>( OnHqBuildingLevelUpdated ) );
            
            gameplaySignals.OnRankUpgraded.AddListener( CoolDown( OnRankUpgraded ) );
        }


        protected override void OnRemove()
        {
            modelSignals.OnHqBuildingLevelUpdated.RemoveListener( CoolDown<HqBuildingVo>( OnHqBuildingLevelUpdated ) );
            
            gameplaySignals.OnRankUpgraded.RemoveListener( CoolDown( OnRankUpgraded ) );
        }
    }
}
