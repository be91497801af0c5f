using DG.Tweening;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    /// <summary>
    /// Command for the air-support special event; its injected models and signals are not used by
    /// the current Execute.
    /// </summary>
    public class SpawnAirSupportCommand : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }

        public override void Execute()
        {
            
        }
    }
}
