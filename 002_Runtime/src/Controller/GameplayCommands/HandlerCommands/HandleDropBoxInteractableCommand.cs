/*
 * Tracks the drop boxes the player is standing in and works through them on each update. A box is
 * opened only once its landing animation has finished; its currencies are then credited to the
 * player and it is removed. Enter adds a box to the tracked set and exit takes it out. Both pass
 * to the base handler only for drop boxes.
 */
using System.Collections.Generic;
using DG.Tweening;
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Signals;
using UnityEngine;
using Runtime.Entity.Buildings.Special;
using Object = UnityEngine.Object;
using System.Linq;
using Runtime.Definitions;
using MVC.Base.Runtime.Abstract.Controller;
using Runtime.Controller.GameplayCommands.SpecialEventCommands;
using Runtime.Behaviours.Collectables.DropBox;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleDropBoxInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IMVCFunctionBinder mvcFunctionBinder { get; set; }

        /// <summary>
        /// The boxes the player is inside. Being a HashSet, it keeps one entry for a box even when
        /// that box is entered more than once.
        /// </summary>
        private HashSet<DropBoxBuildingMono> _currentDropBoxes = new HashSet<DropBoxBuildingMono>();

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // A landed box the player stands at opens, gives all it holds to the player and is
            // removed.
            foreach (var mono in _currentDropBoxes.ToArray())
            {
                // The loop walks a copy because boxes are removed from the set inside it. A box
                // still landing or already opened is skipped but stays in the set, so it is tried
                // again next frame.
                if (!mono.hasDropBoxAnimationCompleted || mono.dropBoxBuildingVo.hasOpened) continue;
                mono.PlayOpenAnimation();
                mono.MakeOpen();
                foreach (var item in mono.dropBoxBuildingVo.currencyVo.currencies)
                {
                    playerModel.PlayerCurrency.AddCurrency(item.currencyType, item.amount, new Data.ValueObject.Wrapper.TransformVo(mono.transform), CurrencySource.DROP_BOX);
                    // Zeroing each entry leaves the box's data with nothing more to give if it is
                    // read again.
                    item.amount = 0;
                }

                _currentDropBoxes.Remove(mono);
                mvcFunctionBinder.GetFunction<RemoveDropBoxFunction>().Execute(mono.dropBoxBuildingVo);
                // A box no building view holds (one the drop box updater brought back from the save)
                // is still out after its removal: it goes itself.
                if (mono is Box box && box.gameObject.activeSelf) box.ReturnToPool();
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            // Exits of anything but a drop box return before the base handler, so only drop boxes
            // reach it.
            if (interactable.BaseInteractableMono is not DropBoxBuildingMono mono) return;
            _currentDropBoxes.Remove(mono);

            base.OnInteractableExit(interactable);
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            if (interactable.BaseInteractableMono is not DropBoxBuildingMono mono) return;
            base.OnInteractableEnter(interactable);
            _currentDropBoxes.Add(mono);
        }
    }
}
