/*
 * Moves wounded soldiers from a medic tent into the HQ's soldier stack while the player stands in
 * the tent's zone. Entering the zone records the tent, marks the player present and plays a sound.
 * The analytics signal is sent only when the player was not already present. Leaving the tent's
 * zone clears presence and plays another sound. Each update while present and while the tent holds
 * wounded hands every listed soldier over, using a stack building that is looked up in the HQ
 * model once and then cached.
 */
using System.Linq;
using Runtime.Controller.Audio;
using Runtime.Enums;
using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;
using Runtime.Entity.Interaction;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;

namespace Runtime.Controller.GameplayCommands.HandlerCommands
{
    public class HandleMedicTentGetSoldiersInteractableCommand : BaseOnPlayerInteractableCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IUnitStackModel unitStackModel { get; set; }
        [Inject] private Runtime.Signals.AnalyticsSignals analyticsSignals { get; set; }

        private MedicTentHqBuildingMono _medicTentHqBuildingMono;
        private UnitStackingHqBuildingMono _soldierStackHqBuilding;

        private bool _isPlayerPresent;

        protected override void OnUpdate()
        {
            // Only sends soldiers when the player is inside the zone and the tent holds wounded;
            // its count is shown again afterwards.
            if (_isPlayerPresent && _medicTentHqBuildingMono.medicTentVo.hasWoundedSoldiers)
            {
                TryToSendSoldiersToStack();
                _medicTentHqBuildingMono.UpdateWoundedSoldiersText();
            }
        }

        private void TryToSendSoldiersToStack()
        {
            if (_soldierStackHqBuilding == null)
            {
                // Takes the first HQ building of the soldier-stack type. If there is none, the
                // method returns and the lookup is retried on the next update, because the field
                // stays null.
                var soldierStack = runtimeHqModel.AllHqBuildings
                    .Where(vo => vo.buildingType == BuildingType.SOLIDER_STACK).FirstOrDefault();

                if (soldierStack == null)
                {
                    return;
                }

                // The cached building is reused on every later update, so the HQ list is only
                // searched until a stack is found.
                _soldierStackHqBuilding = soldierStack.Mono as UnitStackingHqBuildingMono;
            }

            if (_medicTentHqBuildingMono.medicTentVo.woundedSoldierList.Count > 0)
            {
                // Walks the list from the end, so removing the current entry leaves the indices
                // still to visit unchanged. For the list [a, b, c], c is pushed first, then b,
                // then a.
                for (int i = _medicTentHqBuildingMono.medicTentVo.woundedSoldierList.Count - 1; i >= 0; i--)
                {
                    var woundedSoldierId = _medicTentHqBuildingMono.medicTentVo.woundedSoldierList[i];
                    _soldierStackHqBuilding.Push(woundedSoldierId);
                    _medicTentHqBuildingMono.medicTentVo.woundedSoldierList.Remove(woundedSoldierId);
                    // Healed, the soldier takes his place in the stack again.
                    var unitVo = unitModel.FindUnitById(woundedSoldierId);
                    unitVo.markedAsInjured = false;
                    // Besides the building's own Push, the unit is registered in the unit stack
                    // model under the stack building's id.
                    unitStackModel.AddUnitStack(unitVo, _soldierStackHqBuilding.hqBuildingVo.id);
                }
            }
        }

        protected override void OnInteractableExit(IInteractable interactable)
        {
            // Only an exit from the tent remembered on entry counts; exits from other zones leave
            // the player marked present.
            if (_medicTentHqBuildingMono && interactable.BaseInteractableMono == _medicTentHqBuildingMono)
            {
                _isPlayerPresent = false;
                AudioController.PlayAudio(24);
            }
        }

        protected override void OnInteractableEnter(IInteractable interactable)
        {
            // The tent of the zone entered is the one handed from.
            if (interactable.interactableType == InteractableType.MEDIC_TENT_GET_SOLDIERS)
                _medicTentHqBuildingMono = interactable.BaseInteractableMono as MedicTentHqBuildingMono;
            if (_medicTentHqBuildingMono && interactable.BaseInteractableMono == _medicTentHqBuildingMono)
            {
                // Presence is checked first, so repeated enter events while the player is already
                // inside are not counted twice.
                if (!_isPlayerPresent) analyticsSignals.OnMedicInteracted.Dispatch();
                _isPlayerPresent = true;
                AudioController.PlayAudio(25);
            }
        }
    }
}
