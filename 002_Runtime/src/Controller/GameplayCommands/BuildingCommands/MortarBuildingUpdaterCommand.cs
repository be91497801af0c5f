/*
 * Fires mortar shells at the unit cluster the player's units are attacking, with each mortar
 * limited to one shot every two seconds. OnInit subscribes to the start and stop attack signals,
 * which set or clear the shared target. It also seeds one last-fire time per mortar building with
 * the current time, so no mortar fires within two seconds of init. OnUpdate collects the mortar
 * monos once, then has each one dispatch a projectile spawn when it is enabled, a target is set
 * and its cooldown has passed. OnRemove drops both listeners.
 */
using System.Collections.Generic;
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
using Color = UnityEngine.Color;
using Object = UnityEngine.Object;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class MortarBuildingUpdaterCommand : BaseUpdaterCommand
    {
        [UnityEngine.Scripting.Preserve]
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private ProjectileSignals projectileSignals { get; set; }

        /// <summary>
        /// Filled on the first update; its order is matched by index with _lastFireTimes.
        /// </summary>
        private List<MortarHqBuildingMono> _mortarHqBuildings;
        /// <summary>
        /// One entry per mortar building, added in OnInit; each holds the Time.time of that
        /// mortar's last shot.
        /// </summary>
        private List<float> _lastFireTimes = new List<float>();
        /// <summary>
        /// Null while the player's units are not attacking, and no mortar fires then.
        /// </summary>
        private UnitClusterVo? _currentTargetedCluster;

        protected override void OnUpdate()
        {
            if (_mortarHqBuildings == null)
                _mortarHqBuildings = runtimeHqModel.AllHqBuildings.Select(b => b.Mono).OfType<MortarHqBuildingMono>().ToList();

            for (var i = 0; i < _mortarHqBuildings.Count; i++)
            {
                var mortar = _mortarHqBuildings[i];
                var go = mortar.gameObject;
                // Two-second cooldown: a mortar that last fired at 10.0 can fire again once
                // Time.time reaches 12.0.
                if (mortar.enabled && _currentTargetedCluster != null && Time.time >= _lastFireTimes[i] + 2)
                {
                    var positionToFireFrom = go.transform.position;
                    // Aims at the cluster's center at the moment of firing, not where the shell
                    // will land.
                    var positionToFireTo = _currentTargetedCluster.Value.clusterCenter;
                    Debug.Log($"{go.name} fires a shell at {positionToFireTo}");
                    // Every shell hits with chance 1 and flies an arc; speed, damage and range
                    // come from the mortar, and the team from its building data.
                    projectileSignals.SpawnProjectile.Dispatch(new ProjectileSpawnArgsVo { bulletPoolKey = PoolKey.Bullet_Mortar, speed = mortar.projectileSpeed, muzzleStart = new TransformVo(mortar.muzzle), targetAsVector = positionToFireTo, damageChance = 1, damage = mortar.damage, range = mortar.damageRange, firedTeam = mortar.hqBuildingVo.team, weaponType = WeaponType.MORTAR, useArc = true });
                    // Restarts this mortar's cooldown.
                    _lastFireTimes[i] = Time.time;
                }
            }
        }

        private void OnPlayerUnitsStartedAttacking(UnitClusterVo targetUnitCluster)
        {
            _currentTargetedCluster = targetUnitCluster;
        }

        private void OnPlayerUnitsStoppedAttacking()
        {
            _currentTargetedCluster = null;
        }

        protected override void OnInit()
        {
            gameplaySignals.OnPlayerUnitsStartedAttacking.AddListener(OnPlayerUnitsStartedAttacking);
            gameplaySignals.OnPlayerUnitsStoppedAttacking.AddListener(OnPlayerUnitsStoppedAttacking);

            var mortarHqVos = runtimeHqModel.AllHqBuildings.FindAll(b => b.buildingType == BuildingType.MORTAR_BUILDING);
            if (mortarHqVos.Count > 0)
            {
                foreach (var vo in mortarHqVos)
                {
                    _lastFireTimes.Add(Time.time);
                }
            }
        }

        protected override void OnRemove()
        {
            gameplaySignals.OnPlayerUnitsStartedAttacking.RemoveListener(OnPlayerUnitsStartedAttacking);
            gameplaySignals.OnPlayerUnitsStoppedAttacking.RemoveListener(OnPlayerUnitsStoppedAttacking);
        }
    }
}
