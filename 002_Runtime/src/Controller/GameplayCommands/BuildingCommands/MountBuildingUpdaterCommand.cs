/*
 * Each update switches every mount building's mono on or off and syncs its fire rates and damage.
 * A building turns on as soon as any of its local mounts has attacked, and that also marks the
 * building itself. Otherwise it runs only when its object is active and the mode is either PVE, or
 * PVP with the building already marked. OnInit builds the list of mount buildings, and OnUpdate
 * rebuilds it if it is still null.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class MountBuildingUpdaterCommand : BaseUpdaterCommand
    {
        [UnityEngine.Scripting.Preserve]
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private ModelSignals modelSignals { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private MountSignals mountSignals { get; set; }

        private List<MountBuildingVo> _mountBuildingVos;

        protected override void OnUpdate()
        {
            if (_mountBuildingVos == null)
                _mountBuildingVos = runtimeHqModel.AllHqBuildings.OfType<MountBuildingVo>().ToList();

            foreach (var mountVo in _mountBuildingVos)
            {
                var mountMono = mountVo.gameObjectRef.GetComponent<IMountBuildingMono>();
                
                // Sets the building's own flag, which the PVP check below reads once its mounts
                // stop attacking.
                if (mountMono.LocalMountVoList.Any(x => (x as MountVo).IsAttackingOnce))
                {
                    mountMono.Enabled = true;
                    mountVo.IsAttackingOnce = true;
                }
                else
                    mountMono.Enabled = mountVo.gameObjectRef.activeSelf && ((mountVo.IsAttackingOnce && gameModel.GetRunningGameMode() == GameModes.PVP) || gameModel.GetRunningGameMode() == GameModes.PVE);

                // Every fire-frequency entry takes the building's single rate.
                mountMono.FireFrequencies.ForEach(fireFrequency => fireFrequency.fireRate = mountMono.FireFrequency);
                // Damage scales with mount count: with 3 local mounts and a building damage of 10,
                // each mount deals 30.
                mountMono.LocalMountVoList.ForEach(m => (m as MountVo).Damage = mountMono.LocalMountVoList.Count * mountMono.Damage);
            }
        }

        protected override void OnInit()
        {
            _mountBuildingVos = runtimeHqModel.AllHqBuildings.OfType<MountBuildingVo>().ToList();
        }

        protected override void OnRemove()
        {
            
        }
    }
}
