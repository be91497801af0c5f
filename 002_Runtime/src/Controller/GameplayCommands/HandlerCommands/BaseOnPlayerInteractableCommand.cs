/*
 * Tracks which interactable the player unit is currently inside, for subclasses to act on. OnInit
 * finds the player's BaseUnitMono, points the tagged cinematic virtual camera at its follow point,
 * and subscribes to its enter and exit events. OnRemove unsubscribes from that same unit, so it
 * relies on OnInit having run first. Enter and exit are virtual so subclasses can extend them, and
 * overrides must call base to keep the tracked interactable current.
 */
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Entity.Interaction;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Model.Unit;
using Runtime.Signals;
using Cinemachine;
using Sirenix.Serialization;
using UnityEngine;
using Runtime.Managers;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class BaseOnPlayerInteractableCommand : BaseUpdaterCommand
    {
        [Inject] protected IRuntimeUnitModel unitModel { get; set; }

        protected IInteractable currentInteractablePlayerIsIn;
        /// <summary>
        /// The entity of the interactable the player is in, null while in none.
        /// </summary>
        protected Entity.BaseEntityMono BaseInteractableMono => currentInteractablePlayerIsIn?.BaseInteractableMono;
        protected BaseUnitMono playerUnit;

        public override void Execute()
        {
            base.Execute();
        }

        protected override void OnInit()
        {
            // The player unit is the entity of the player's unit value object.
            playerUnit = unitModel.GetPlayer().gameObjectRef.GetComponent<BaseUnitMono>();
            // Needs an object tagged FurtherCinematicTrigger carrying a CinemachineVirtualCamera
            // in the scene when init runs.
            GameObject.FindWithTag("FurtherCinematicTrigger").GetComponent<CinemachineVirtualCamera>()
                .Follow = playerUnit.cameraFollowPoint;
            playerUnit.OnInteractableEnter += OnInteractableEnter;
            playerUnit.OnInteractableExit += OnInteractableExit;
        }

        protected override void OnRemove()
        {
            playerUnit.OnInteractableEnter -= OnInteractableEnter;
            playerUnit.OnInteractableExit -= OnInteractableExit;
        }

        protected virtual void OnInteractableExit(IInteractable interactable)
        {
            // Leaving an interactable other than the tracked one changes nothing: entering B while
            // in A, then leaving A, keeps B.
            if (currentInteractablePlayerIsIn == interactable) currentInteractablePlayerIsIn = null;
        }

        protected virtual void OnInteractableEnter(IInteractable interactable)
        {
            // The latest enter wins, and the previous interactable is replaced without an exit.
            currentInteractablePlayerIsIn = interactable;
        }
    }
}
