/*
 * Takes the first building waiting in the runtime level data and, when there is one, moves the
 * arrows used only on first mount to the position of the first building model. It then announces
 * the level's step count. Only the first arrow holder found across all headquarters buildings, in
 * building order, is used.
 */
using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.UnityObject;
using Runtime.Entity.Buildings;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class CheckMountBuildingAvailableMountCommand : MVCCommand
    {
        [Inject] 
        private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] 
        private ModelSignals modelSignals { get; set; }
        
        public override void Execute()
        {
            ILevelControllerFirstTime levelData =
                (ILevelControllerFirstTime)runtimeLevelDataModel.runtimeLevelDataVo.PopOutFirstBuilding();

            if (levelData != null)
            {
                // SelectMany is lazy, so FirstOrDefault stops searching at the first holder found.
                var arrowHolder = runtimeHqModel.AllHqBuildings.SelectMany(vo => vo.gameObjectRef.GetComponentsInChildren<BuildingArrowHolder>()).FirstOrDefault();
                var mountersForLevelOne = arrowHolder.buildingArrowWrappers.ToList().FindAll((wrapper =>
                {
                    return wrapper.useType == BuildingArrowWrapper.UseTypes.MountOnlyFirstTime;
                }));
                
                // Every matching wrapper gets the same position, that of the holder's first model.
                mountersForLevelOne.ForEach((wrapper => wrapper.localPosition = arrowHolder.buildingModels[0].localPosition));

                StepVo stepVo = new StepVo(levelData.StepCount);
                
                modelSignals.onMoneyBuildingStepCount.Dispatch(stepVo);
            }
        }
    }
}
