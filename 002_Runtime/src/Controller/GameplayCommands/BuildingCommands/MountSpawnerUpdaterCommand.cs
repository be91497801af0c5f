/*
 * In PVE, while a mount building exists, each update equips the player's unit with the mount
 * building's active weapon until every local mount of that building has attacked. The player's
 * soldier and the building's mono are looked up once and then cached. Depending on the mount now
 * equipped and the next one, it may set the building's growth factor before dispatching the next
 * mount's update.
 */
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class MountSpawnerUpdaterCommand : BaseUpdaterCommand
    {
        [UnityEngine.Scripting.Preserve]
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private ModelSignals modelSignals { get; set; }

        private PlayerSoldier _playerSoldier;
        private MountHqBuildingMono _mountHqBuildingMono;

        protected override void OnUpdate()
        {
            // Runs only when a mount building exists and the mode is PVE.
            if (runtimeHqModel.AllHqBuildings.Any(b => b.buildingType == BuildingType.MOUNT_BUILDING && gameModel.GetRunningGameMode() == GameModes.PVE))
            {
                if (_playerSoldier == null)
                {
                    var playerVo = runtimeUnitModel.GetPlayer();
                    // Takes the entity of the player's unit; assumes it is a PlayerSoldier.
                    _playerSoldier = playerVo.reference as PlayerSoldier;
                }

                if (_mountHqBuildingMono == null)
                {
                    // First cannot throw here, because the check above already found a mount
                    // building.
                    var mountSpawner = runtimeHqModel.AllHqBuildings.First(b => b.buildingType == BuildingType.MOUNT_BUILDING);
                    _mountHqBuildingMono = mountSpawner.Mono as MountHqBuildingMono;
                }
                
                
                
                var unitSlot = _playerSoldier.GetComponent<UnitSlotMono>();
                // The equipped-mount string must name a MountsEnum member, or Enum.Parse throws.
                var currentMount = (MountsEnum)System.Enum.Parse(typeof(MountsEnum), unitSlot.GetCurrentlyEquippedMounts());
            
                // The next mount is the first one that has not attacked yet; once all have, the
                // update stops here without equipping anything.
                var nextMount = _mountHqBuildingMono.LocalMountVoList.FirstOrDefault(m => !(m as MountVo).IsAttackingOnce) as MountVo;
                if (nextMount == null)
                    return;
                
                var toEquip = _mountHqBuildingMono.GetCurrentActiveWeapon();                
                    
                unitSlot.EquipWeapon(toEquip);

                // init growth factor
                if ((currentMount == MountsEnum.MountM60 || currentMount == MountsEnum.MountMG34) &&
                    nextMount.MountId == MountsEnum.HeavyMachineGun.ToString())
                {
                    // Moving from an M60 or MG34 to a heavy machine gun sets the factor to 8.5.
                    _mountHqBuildingMono.GrowthFactor = 8.5f;
                }
                else if (toEquip == MountsEnum.KM50.ToString() && (currentMount == MountsEnum.KM50 || currentMount == MountsEnum.HeavyMachineGun))
                {
                    // Equipping the KM50 while holding a KM50 or heavy machine gun sets 1.55; any
                    // other pair leaves the factor unchanged.
                    _mountHqBuildingMono.GrowthFactor = 1.55f;
                }

                // Dispatches the next mount's update, then has the mount object's building mono
                // apply the upgrade.
                nextMount.ApplyDispatchUpdate();
                _mountHqBuildingMono.MountGO.GetComponent<IMountBuildingMono>().OnMountUpgradeApplyDispatchUpdate();
            }
        }

        /// <summary>
        /// Nothing to set up here, since both cached references are filled on the first PVE update.
        /// </summary>
        protected override void OnInit()
        {
        }
    }
}
