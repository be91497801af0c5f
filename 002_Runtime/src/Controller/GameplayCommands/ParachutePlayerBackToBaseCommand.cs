/*
 * Lands the player by parachute, but only when the mount being left is a plane; any other mount
 * ends the command with no effect. A coroutine started on the update provider moves the mount's
 * parachute and the player together to the mount's spawn point. The player state switches to
 * Landing at once, before that descent has finished.
 */
using System.Collections;
using DG.Tweening;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Entity.Animations;
using Runtime.Entity.Units;
using Runtime.Entity.Mounts;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.PrefabModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    public class ParachutePlayerBackToBaseCommand : MVCCommand
    {
        [Inject] private BaseMount baseMount { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IPrefabModel prefabModel { get; set; }
        [Inject] private IUpdateProvider updateProvider { get; set; }
        [Inject] private GameObject context { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        
        public override void Execute()
        {
            // Only a plane's rider comes down by parachute.
            if (baseMount is not PlaneMount) return;
            updateProvider.StartCoroutine(ParachuteRoutine(runtimeUnitModel.GetPlayer().reference as PlayerSoldier, baseMount.Parachute,
                baseMount.SpawnPoint));
            runtimeUnitModel.PlayerState = PlayerState.Landing;
        }

        private IEnumerator ParachuteRoutine(PlayerSoldier playerSoldier, Parachute parachute, Vector3 point)
        {
            // The parachute brings the player down from where the mount fell to the spawn point over 1.9 seconds.
            var tween = parachute.transform.DOMove(point, 1.9f);
            // Snapping the player onto the parachute first gives both the same start point and the
            // same 1.9 second move, so they travel in step.
            playerSoldier.transform.position = parachute.transform.position;
            playerSoldier.transform.DOMove(point, 1.9f);
            // Only the parachute tween is waited on; once it is no longer active, the chute closes
            // over 0.5 seconds.
            yield return new WaitWhile(() => tween.IsActive());

            parachute.Close(0.5f);
        }
    }
}
