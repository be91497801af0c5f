/*
 * Fires a nuke from the headquarters' nuke building at the enemy cluster holding the most
 * soldiers. Execute checks that the building is ready, subscribes once to the cluster result and
 * only then requests the calculation, so a result dispatched during the request is still caught.
 * The cluster handler sorts a copy of the clusters by soldier count, largest first, and aims at
 * the first one's center. ExplodeNukeAt spawns the bomb, arms its explosion with that point,
 * resets the building's timer and announces the launch. The explosion itself and OnNukeExploded
 * follow later, when the explosion's particles die.
 */
using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Specials;
using Runtime.Model.PrefabModel;
using Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    public class FireNukeCommand : MVCCommand<NukeHqBuildingMono>
    {
        [Inject] private GameObject context { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IPrefabModel prefabModel { get; set; }
        private NukeBomb _spawnedNuke;
        private NukeHqBuildingMono _nukeHqBuildingMono;

        public override void Execute(NukeHqBuildingMono nukeHqBuildingMono)
        {
            // The nuke fires only once its timer has run out and its ready routine is over.
            if (nukeHqBuildingMono.nukeBuildingVo.remainingTimeToNextFire > 0 || !nukeHqBuildingMono.canBeFired) return;
            _nukeHqBuildingMono = nukeHqBuildingMono;
            // AddOnce detaches the handler after the first result, so each Execute acts on exactly
            // one cluster calculation.
            gameplaySignals.OnEnemyClustersCalculated.AddOnce(OnEnemyClustersCalculated);
            gameplaySignals.RequestCalculateEnemyClusters.Dispatch();
        }

        private void OnEnemyClustersCalculated(List<UnitClusterVo> clusters)
        {
            // With no clusters nothing spawns and OnNukeExploded is never dispatched.
            if (clusters.Count <= 0)
            {
                return;
            }

            // Sorting a copied array leaves the caller's list in its original order.
            UnitClusterVo[] orderedList = new UnitClusterVo[clusters.Count];

            for (var i = 0; i < clusters.Count; i++)
            {
                orderedList[i] = clusters[i];
            }

            // Comparing y against x gives descending order, so clusters of 5, 9 and 2 soldiers
            // sort to 9, 5, 2 and index 0 is the largest.
            Array.Sort(orderedList, CompareByUnitCountDescending);

            UnitClusterVo highPriorityCluster = orderedList[0];

            ExplodeNukeAt(highPriorityCluster.clusterCenter);
        }

        private void ExplodeNukeAt(Vector3 point)
        {
            var bombPrefab = prefabModel.FindPrefabOfType<NukeBomb>();
            var bombRoot = context.transform;

            _spawnedNuke = Object.Instantiate(bombPrefab, bombRoot)
                .GetComponent<NukeBomb>();

            var nukeBombExplosion = _spawnedNuke.GetComponentInChildren<NukeBombExplosion>(true);

            // This runs after the particles finish. It reparents the explosion under the bomb,
            // then calls Explode, and only then signals OnNukeExploded.
            nukeBombExplosion.OnParticlesDie += () =>
            {
                nukeBombExplosion
                    .transform.SetParent(_spawnedNuke.transform);

                _spawnedNuke.Explode();

                gameplaySignals.OnNukeExploded.Dispatch();
            };

            nukeBombExplosion.HitPointCallback = point;
            nukeBombExplosion.Init();
            // The timer reset and OnNukeFired happen at launch, before the explosion completes.
            _nukeHqBuildingMono.ResetFireTimer();
            gameplaySignals.OnNukeFired.Dispatch();
        }

        private int CompareByUnitCountDescending(UnitClusterVo x, UnitClusterVo y)
        {
            return y.soliders.Count.CompareTo(x.soliders.Count);
        }
    }
}
