using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Specials;
using Runtime.Model.PrefabModel;
using Runtime.Signals;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    public class FireNukeCommand : MVCCommand<NukeHqBuildingMono>
    {
        [Inject] private GameObject context { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IPrefabModel prefabModel { get; set; }
        private NukeBomb _spawnedNuke;

        public override void Execute(NukeHqBuildingMono nukeHqBuildingMono)
        {
            // Only the next strike request is handled; each further strike needs this command to
            // run again.
            gameplaySignals.NukeStrikeRequestedSignal.AddOnce(OnEnemyClustersCalculated);
        }

        private void OnEnemyClustersCalculated(List<UnitClusterVo> clusters)
        {
            // With no clusters nothing spawns and NukeStrikeDealtSignal is never dispatched.
            if (clusters.Count <= 0)
            {
                return;
            }

            UnitClusterVo[] orderedList = new UnitClusterVo[clusters.Count];

            for (var i = 0; i < clusters.Count; i++)
            {
                orderedList[i] = clusters[i];
            }

            // Sorted by unit count, largest first, so clusters of 3, 8 and 5 units order as 8, 5,
            // 3.
            Array.Sort(orderedList, Comparison);

            UnitClusterVo highPriorityCluster = orderedList[0];

            ExplodeNukeAt(highPriorityCluster.Center);
        }

        private void ExplodeNukeAt(Vector3 point)
        {
            var bombPrefab = prefabModel.GetNukeBombPrefab();
            var bombRoot = prefabModel.GetNukeBombRootTransform();

            _spawnedNuke = context.InstantiatePrefab(bombPrefab, bombRoot)
                .GetComponent<NukeBomb>();

            var nukeBombExplosion = _spawnedNuke.NukeExplosion;

            // The strike counts as dealt only after the explosion particles die, which is when the
            // bomb explodes and the signal fires.
            nukeBombExplosion.OnParticlesDie += () =>
            {
                nukeBombExplosion
                    .transform.SetParent(_spawnedNuke.transform);

                _spawnedNuke.Explode();

                gameplaySignals.NukeStrikeDealtSignal.Dispatch();
            };

            // The target point is set before Init.
            nukeBombExplosion.HitPointCallback = point;
            nukeBombExplosion.Init();
        }

        private int Comparison(UnitClusterVo x, UnitClusterVo y)
        {
            return y.Units.Count.CompareTo(x.Units.Count);
        }
    }
}
