using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class AirportBuildingUpdaterCommand : BaseUpdaterCommand
    {
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private ModelSignals modelSignals { get; set; }
        
        private AirportHqBuildingVo[] _airportHqBuildingVos;

        protected override void OnUpdate()
        {
            foreach (var airport in runtimeHqModel.AllHqBuildings.OfType<AirportHqBuildingVo>()) Tick(airport);
            // Only entries whose shared model sits at the local origin are added; every entry
            // holds the same model, so each call adds either all or none, and an entry already
            // in the list is not added again.
            runtimeHqModel.AllHqBuildings.AddRange(_airportHqBuildingVos.Where(vo => vo.hqBuildingModel.localPosition == Vector3.zero && !runtimeHqModel.AllHqBuildings.Contains(vo)));
        }

        /// <summary>
        /// The airport repairs its spent plane until its repair time runs out, then lets go of it; it loads one
        /// bomb per spawn time up to its level's maximum.
        /// </summary>
        private static void Tick(AirportHqBuildingVo airport)
        {
            if (airport.isPlaneDestroyed && (airport.planeRemainingTimeToRepair = Mathf.Max(0f, airport.planeRemainingTimeToRepair - Time.deltaTime)) <= 0f)
            {
                airport.isPlaneDestroyed = false;
                airport.UnitVos.Clear();
            }

            // A full load waits; the next bomb starts loading once one is taken.
            if (airport.bombCount >= airport.GetCurrentLevelMaxBombs()) airport.bombNextSpawnRemainingTime = airport.bombSpawnTimePerItem;
            else if ((airport.bombNextSpawnRemainingTime -= Time.deltaTime) <= 0f)
            {
                airport.bombCount++;
                airport.bombNextSpawnRemainingTime = airport.bombSpawnTimePerItem;
            }
        }

        /// <summary>
        /// A plane made ready (the rewarded repair and rearm) is repaired and loaded at once by the airport holding it.
        /// </summary>
        private void OnPlaneReady(string unitId)
        {
            foreach (var airport in runtimeHqModel.AllHqBuildings.OfType<AirportHqBuildingVo>().Where(vo => vo.UnitVos.Exists(unit => unit.id == unitId)))
            {
                airport.planeRemainingTimeToRepair = 0f;
                airport.bombCount = airport.GetCurrentLevelMaxBombs();
            }
        }

        protected override void OnRemove()
        {
            modelSignals.onPlaneReady.RemoveListener(OnPlaneReady);
        }

        protected override void OnInit()
        {
            modelSignals.onPlaneReady.AddListener(OnPlaneReady);
            // The updater is started with no building models: the airport brings no models of its own.
            data.Data ??= ScriptableObject.CreateInstance<BuildingModelsDataUo>();
            // Builds the entries once from the init data; OnUpdate reads them, so this must run
            // first.
            _airportHqBuildingVos = ((BuildingModelsDataUo)data.Data).buildingModels.Select(vo =>
            {
                return new AirportHqBuildingVo
                {
                    buildingType = vo.buildingType,
                    buildingData = vo.buildingData,
                    buildingLevel = -1,
                    Entity = vo.Entity,
                    buildingModelsDataUo = vo.buildingModelsDataUo,
                    hqBuildingModel = runtimeHqModel.CurrentHqData.HqView.ObjectView.Houses,
                    localPosition = vo.localPosition,
                    axis = vo.axis,
                    corner = vo.corner,
                    isInited = vo.isInited,
                    isPlayerNear = vo.isPlayerNear,
                    position = vo.position,
                    rotation = vo.rotation,
                    scale = vo.scale
                };
            }).ToArray();
        }
    }
}
