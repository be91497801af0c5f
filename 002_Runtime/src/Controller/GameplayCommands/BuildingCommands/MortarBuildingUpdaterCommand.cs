using System.Collections.Generic;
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
    /// <summary>
    /// Fires a mortar shell from each enabled mortar building at most once every two seconds while
    /// player units are attacking a cluster.
    /// </summary>
    public class MortarBuildingUpdaterCommand : BaseUpdaterCommand
    {
        [UnityEngine.Scripting.Preserve]
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        [UnityEngine.Scripting.Preserve]
        [Inject] private ProjectileSignals projectileSignals { get; set; }

        private List<MortarHqBuildingMono> _mortarHqBuildings;
        /// <summary>
        /// Indexed in parallel with _mortarHqBuildings, so both lists must have the same order and
        /// count.
        /// </summary>
        private List<float> _lastFireTimes = new List<float>();
        private UnitClusterVo _currentTargetedCluster;

        protected override void OnUpdate()
        {
            // The mono list is fetched lazily on the first update rather than in OnInit.
            if (_mortarHqBuildings == null)
                _mortarHqBuildings = _hqBuildingsController.GetMonoList<MortarHqBuildingMono>();

            for (var i = 0; i < _mortarHqBuildings.Count; i++)
            {
                var mortar = _mortarHqBuildings[i];
                var go = mortar.gameObject;
                // Each mortar waits two seconds from its own last shot; with no targeted cluster
                // nothing fires and timers keep their old values.
                if (mortar.enabled && _currentTargetedCluster != null && Time.time >= _lastFireTimes[i] + 2)
                {
                    var positionToFireFrom = go.transform.position;
                    // Aims at the cluster's main target position at the moment of firing, not
                    // where the shell will land.
                    var positionToFireTo = _currentTargetedCluster.MainTarget.GetCurrentPosition();
                    EntityBaseMono.CreateMortarProjectile(positionToFireFrom, positionToFireTo, projectileSignals);
                    // Resetting here means a mortar last fired at 10.0 fires next at 12.0 or
                    // later.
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

        /// <summary>
        /// Listeners must be removed in OnRemove to avoid callbacks after the command is gone.
        /// </summary>
        protected override void OnInit()
        {
            signals.PlayerUnitsStartedAttacking.AddListener(OnPlayerUnitsStartedAttacking);
            signals.PlayerUnitsStoppedAttacking.AddListener(OnPlayerUnitsStoppedAttacking);

            var mortarHqVos = _hqBuildingVoList.FindAll(b => b.Type == typeof(Mortar));
            if (mortarHqVos.Count > 0)
            {
                foreach (var vo in mortarHqVos)
                {
                    var go = (vo as MortarHqBuildingVo).MortarHqBuildingGO;
                    // Seeding with the current time delays every mortar's first shot by two
                    // seconds after init.
                    _lastFireTimes.Add(Time.time);
                }
            }
        }

        protected override void OnRemove()
        {
            signals.PlayerUnitsStartedAttacking.RemoveListener(OnPlayerUnitsStartedAttacking);
            signals.PlayerUnitsStoppedAttacking.RemoveListener(OnPlayerUnitsStoppedAttacking);
        }
    }
}
