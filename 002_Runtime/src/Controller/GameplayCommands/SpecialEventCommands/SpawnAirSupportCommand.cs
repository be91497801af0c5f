/*
 * Spawns a friendly helicopter for the player. It clones the Helicopter_1_F data, gives the copy
 * the player's team and a start point above the player, and adds it to the unit model. It then
 * dispatches the unit-added signal and the air-support-spawned signal, in that order.
 */
using DG.Tweening;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Runtime.Helper;

namespace Runtime.Controller.GameplayCommands.SpecialEventCommands
{
    /// <summary>
    /// Command for the air-support special event: a friendly helicopter comes in over the player.
    /// </summary>
    public class SpawnAirSupportCommand : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        public override void Execute()
        {
            var player = runtimeUnitModel.GetPlayer();
            var helicopterVo = ((UnitVo)entityDataModel.GetDataFor(PoolKey.Helicopter_1_F)).CloneNewInstance();
            helicopterVo.poolKey = PoolKey.Helicopter_1_F;
            helicopterVo.team = player.team;
            // The start point is ten units straight up from the player's transform: a player at
            // (3, 0, 5) gives (3, 10, 5). With no scene reference, the helicopter starts at (0,
            // 10, 0).
            helicopterVo.cachedPosition = (player.reference != null ? player.reference.transform.position : Vector3.zero) + Vector3.up * 10f;
            // The helicopter is in the unit model before either signal fires.
            runtimeUnitModel.AddUnit(helicopterVo);
            modelSignals.OnUnitAdded.Dispatch(helicopterVo);
            gameplaySignals.OnAirSupportSpawned.Dispatch();
        }
    }
}
