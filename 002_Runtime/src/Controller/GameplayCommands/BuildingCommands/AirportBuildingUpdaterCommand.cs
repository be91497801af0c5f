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
        
        private AirportHqBuildingVo[] _airportHqBuildingVo;

        protected override void OnUpdate()
        {
            // Only entries whose shared model sits at the local origin are added; every entry
            // holds the same model, so each call adds either all or none, and repeated calls add
            // them again.
            runtimeHqModel.AllHqBuildings.AddRange(_airportHqBuildingVo.Where(vo => vo.hqBuildingModel.localPosition == Vector3.zero));
        }

        protected override void OnInit()
        {
            // Builds the entries once from the init data; OnUpdate reads them, so this must run
            // first.
            _airportHqBuildingVo = ((BuildingModelsDataUo)data.Data).buildingModels.Select(vo =>
            {
                AirportHqBuildingVo newVo = new AirportHqBuildingVo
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

                return newVo;
            }).ToArray();
        }
    }
}
