/*
 * Runs a tutorial step as a coroutine that OnInit starts. Before starting it, OnInit hides the
 * icon and slot parent of every resource and tent building, and of the manufacture, unit,
 * mini-game and grand-prize buildings unless the tutorial state is already Completed.
 * TutorialRoutine locks those six kinds of building and polls model values each frame through
 * WaitUntil. It upgrades buildings by setting IsUpgrading and executing TriggerUpgrade, then takes
 * their cost from the player's energy. It steers the location indicator through the
 * IndicateLocation signal. It ends by unlocking the buildings, marking the step completed for the
 * current level and removing the command.
 */
namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    using System.Collections;
    using DG.Tweening;
    using Runtime.Data.ValueObject;
    using Runtime.Data.ValueObject.Wrapper;
    using Runtime.Enums;
    using Runtime.Model;
    using Runtime.Model.Headquarters;
    using Runtime.Signals;
    using UnityEngine;
    using Model.Player;
    using Model.TutorialModel;
    using Runtime.Model.Runner;
    using Random = UnityEngine.Random;

    /// <summary>
    /// Tutorial step that locks every building, waits for the player to pick the dispenser with
    /// enough energy, then upgrades the starting resource building and the first tent in turn,
    /// spending energy on each.
    /// It then points the location indicator at the first tent's upgrade slot until the tent is paid, and records its
    /// completion.
    /// </summary>
    public class ShowFirstTentTutorialCommand : BaseUpdaterCommand
    {
        /// <summary>
        /// OnInit reads runtimeHqModel and tutorialModel at once, so these injected values have to
        /// be set before it runs.
        /// </summary>
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private ITutorialModel tutorialModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        
        /// <summary>
        /// Set only inside the resource-building branch to the first starting resource entry; its
        /// ResourceDataBase keys the resource building, and its container amount is the energy
        /// spent on it.
        /// </summary>
        private CurrencyVo _startingDispenser;
        /// <summary>
        /// Looked up before the branch, so the indicator and the purchase wait at the end can use
        /// it on both paths.
        /// </summary>
        private HqBuildingVo _firstTent;

        private IEnumerator TutorialRoutine()
        {
            // Locking comes first, so other buildings stay locked while the routine waits on the
            // player.
            DisableBuildingInteractions();

            _firstTent = runtimeHqModel.GetBuildingByType(BuildingType.TENT);

            // The tutorial upgrades the starting resource buildings and then the tent with the player's energy only for
            // an HQ that starts with resource buildings; with none, the player takes the level's
            // starting money from the dispenser and pays the tent at its upgrade slot himself.
            if (playerModel.StartingHQLevelData.Resources.Count > 0)
            {
                // All three conditions must hold in the same frame, and the null check guards the
                // two reads after it. For example, with TutorialBuildingValue 10 and energy 8,
                // selecting the dispenser does not move on until energy reaches 10.
                yield return new WaitUntil(() => tutorialModel.ArrowPointerSignal.SelectedBuilding != null &&
                                                 tutorialModel.ArrowPointerSignal.SelectedBuilding.HqBuildingType == HqBuildingType.Dispenser &&
                                                 playerModel.EnergyValue.Value >= tutorialModel.ArrowPointerSignal.TutorialBuildingValue);

                tutorialModel.TutorialStates.Value = TutorialStates.Started;
                // Called twice here. It is called a third time below only when the upgraded
                // resource building's container amount is exactly 4.
                runtimeHqModel.NextTutorialLevelObject();
                runtimeHqModel.NextTutorialLevelObject();
                tutorialModel.ArrowPointerSignal.IsPointing = false;

                _startingDispenser = playerModel.StartingHQLevelData.Resources[0];

                // IsUpgrading is set before TriggerUpgrade, so the wait below has a flag to watch.
                // The routine resumes once that flag reads false.
                runtimeHqModel.Buildings[HqBuildingType.Resource][_startingDispenser.ResourceDataBase].IsUpgrading.Value = true;
                runtimeHqModel.Buildings[HqBuildingType.Resource][_startingDispenser.ResourceDataBase].TriggerUpgrade.Execute();

                // The resource building's cost is taken from energy after its upgrade is
                // triggered, converted to int to match EnergyValue.
                playerModel.EnergyValue.Value -= (int)_startingDispenser.ResourceContainer.Amount.Value;

                // No start point is given, so userPlayerIfFromIsNull is set on the request.
                gameplaySignals.IndicateLocation.Dispatch(new Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs { to = runtimeHqModel.Buildings[HqBuildingType.Resource][_startingDispenser.ResourceDataBase].Transform,
                                                                    userPlayerIfFromIsNull = true, message = "StartingDispenser" });

                yield return new WaitUntil(() => (runtimeHqModel.Buildings[HqBuildingType.Resource][_startingDispenser.ResourceDataBase].IsUpgrading.Value == false));

                // Indexes LevelObjects by the building's current Level value after the upgrade.
                // Only an amount of exactly 4 advances the tutorial level object a third time; an
                // amount of 6, for example, does not.
                if (runtimeHqModel.Buildings[HqBuildingType.Resource][_startingDispenser.ResourceDataBase]
                                  .LevelObjects[runtimeHqModel.Buildings[HqBuildingType.Resource][_startingDispenser.ResourceDataBase].Level.Value]
                                  .ResourceContainer.Amount.Value == 4)
                {
                    runtimeHqModel.NextTutorialLevelObject();
                }

                // Passes on the first check if energy already covers the tent's container amount.
                yield return new WaitUntil(() => playerModel.EnergyValue.Value >= _firstTent.ResourceContainer.Amount.Value);

                // The tent is keyed in the Tent dictionary by its TentGroupType, while the
                // resource building is keyed by ResourceDataBase.
                runtimeHqModel.Buildings[HqBuildingType.Tent][_firstTent.TentGroupType].IsUpgrading.Value = true;
                runtimeHqModel.Buildings[HqBuildingType.Tent][_firstTent.TentGroupType].TriggerUpgrade.Execute();

                // The tent's cost is taken the same way, after its upgrade is triggered.
                playerModel.EnergyValue.Value -= (int)_firstTent.ResourceContainer.Amount.Value;
            }

            // The indicator points at the tent's upgrade slot until the tent is paid.
            gameplaySignals.IndicateLocation.Dispatch(new Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs { to = _firstTent.gameObjectRef.GetComponentInChildren<Entity.Interaction.UpgradeSlotInteractable>().transform,
                                                                userPlayerIfFromIsNull = true, message = "FirstTent" });

            // On both paths this is the routine's last wait, so nothing below runs until the tent
            // is purchased.
            yield return new WaitUntil(() => _firstTent.IsPurchased);

            // Buildings are unlocked before the state is set to Completed and the indicator is
            // cleared.
            EnableBuildingInteractions();

            tutorialModel.TutorialStates.Value = TutorialStates.Completed;
            gameplaySignals.IndicateLocation.Dispatch(new Views.Screens.LocationIndicatorScreensView.IndicateLocationArgs { clear = true });
            // Completion is recorded under the current level index.
            tutorialModel.SetTutorialCompleted(TutorialType.SHOW_FIRST_TENT, playerModel.currentLevelIndex);

            // Removal runs last, after the state is set to Completed.
            Remove();
        }

        /// <summary>
        /// Sets IsLockedForTutorial to true on each entry of six building kinds: resource, tent,
        /// manufacture, unit, mini-game and grand prize.
        /// </summary>
        private void DisableBuildingInteractions()
        {
            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Resource])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = true;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Tent])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = true;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Manufacture])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = true;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Unit])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = true;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.MiniGame])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = true;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.GrandPrize])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = true;
            }
        }

        /// <summary>
        /// Clears IsLockedForTutorial on the same six kinds that DisableBuildingInteractions locks,
        /// so the two sets must be kept in step.
        /// </summary>
        private void EnableBuildingInteractions()
        {
            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Resource])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = false;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Tent])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = false;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Manufacture])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = false;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Unit])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = false;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.MiniGame])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = false;
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.GrandPrize])
            {
                buildingEntry.Value.IsLockedForTutorial.Value = false;
            }
        }

        /// <summary>
        /// Resource and tent buildings are always hidden. The other four kinds are hidden only
        /// while the tutorial state is not Completed.
        /// </summary>
        protected override void OnInit()
        {
            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Resource])
            {
                buildingEntry.Value.Icon.SetActive(false);
                buildingEntry.Value.SlotParent.SetActive(false);
            }

            foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Tent])
            {
                buildingEntry.Value.Icon.SetActive(false);
                buildingEntry.Value.SlotParent.SetActive(false);
            }

            // This reads the tutorial state before TutorialRoutine sets it to Started or
            // Completed.
            if (tutorialModel.TutorialStates.Value != TutorialStates.Completed)
            {
                foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Manufacture])
                {
                    buildingEntry.Value.Icon.SetActive(false);
                    buildingEntry.Value.SlotParent.SetActive(false);
                }

                foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.Unit])
                {
                    buildingEntry.Value.Icon.SetActive(false);
                    buildingEntry.Value.SlotParent.SetActive(false);
                }

                foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.MiniGame])
                {
                    buildingEntry.Value.Icon.SetActive(false);
                    buildingEntry.Value.SlotParent.SetActive(false);
                }

                foreach (var buildingEntry in runtimeHqModel.Buildings[HqBuildingType.GrandPrize])
                {
                    buildingEntry.Value.Icon.SetActive(false);
                    buildingEntry.Value.SlotParent.SetActive(false);
                }
            }

            // AddTutorialLingering is called before the coroutine starts.
            runtimeHqModel.AddTutorialLingering();
            StartCoroutine(TutorialRoutine());
        }

        /// <summary>
        /// Nothing is undone here. Unlocking and clearing the indicator happen only at the end of
        /// TutorialRoutine.
        /// </summary>
        protected override void OnRemove() { }
    }
}
