/*
 * Keeps the special-item progress HUD in step with the plane and nuke buildings of the runtime HQ
 * model. OnRegister subscribes the signal handlers, fills the capacity texts, coin total and top
 * ready/queued sprite colors, binds the ready, buy and drop-box buttons, and caches the airport
 * and nuke building objects. OnRemove undoes the subscriptions and button bindings. LateUpdate
 * redraws the capacity bars and countdowns every frame from those cached objects, so it relies on
 * OnRegister having run first. Slot 0 of SpecialItemBuildingVo is the plane and slot 1 the nuke
 * throughout.
 */
using System.Linq;
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Extensions;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Runtime.Enums;
using Runtime.Data.UI.PopupTypes;
using static Runtime.Extensions.PopupSpawnExtension;
using Button = UnityEngine.UI.Button;

namespace Runtime.Views.Screens
{
    public class SpecialItemProgressScreensMediator : BaseMVCScreenMediator<SpecialItemProgressScreensView>
    {
        #region Self Variables

        #region Injected Variables

        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        #endregion 

        #region Public Variables

        #endregion

        #region Private Variables

        /// <summary>
        /// Set in OnRegister and read every frame by LateUpdate for the plane repair countdown.
        /// </summary>
        private AirportHqBuildingVo _airportHqBuildingVo;
        /// <summary>
        /// Set in OnRegister; LateUpdate reads its remaining time to next fire.
        /// </summary>
        private NukeBuildingVo _nukeBuildingVo;
        #endregion

        #endregion

        /// <summary>
        /// Marks the nuke (slot 1) as launch-ready and consumes it. This handler is bound to
        /// ReadyNukeButton and to the nuke rewarded handler.
        /// </summary>
        private void OnReadyNukeClick()
        {
            // The model flag is set before the signal, so anything reading the model during
            // dispatch already sees the nuke as launchable.
            runtimeHqModel.SpecialItemBuildingVo[1].IsLaunchAvailable = true;
            gameplaySignals.OnNukeUIReadyClick.Dispatch();
        }

        /// <summary>
        /// Bound to BuyNukeButton; it only dispatches the rearm signal.
        /// </summary>
        private void OnRewardedNukeClick()
        {
            gameplaySignals.RewardedRearmNuke.Dispatch();
        }
        
        /// <summary>
        /// Marks the plane (slot 0) as launch-ready and consumes it. This handler is bound to
        /// ReadyPlaneButton and to the plane rewarded handler.
        /// </summary>
        private void OnReadyPlaneClick()
        {
            runtimeHqModel.SpecialItemBuildingVo[0].IsLaunchAvailable = true;
            gameplaySignals.OnPlaneUIReadyClick.Dispatch();
        }

        private void OnRewardedPlaneClick()
        {
            gameplaySignals.RewardedRepairRearmPlane.Dispatch();
        }

        /// <summary>
        /// Bound to every Button under DropBoxView, including inactive ones.
        /// </summary>
        private void OnDropBoxRewardedClick()
        {
            gameplaySignals.RewardedDropBox.Dispatch();
        }

        #region Events
        
        private void LateUpdate()
        {
            // Covers slot 0 (plane) and slot 1 (nuke) only, so CapacityStatesImage needs at least
            // two entries.
            for (int i = 0; i < 2; i++)
            {
                // Bar height is the fill fraction while below capacity and drops to 0 once full:
                // Value 3 of MaxValue 4 gives a y scale of 0.75, while 4 of 4 gives 0. The float
                // cast keeps the division from truncating to 0.
                float size = runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.Value <
                             runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.MaxValue
                                 ? (float)runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.Value /
                                   runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.MaxValue * 1f
                                 : 0f;
                view.CapacityStatesImage[i].transform.localScale = new Vector3(1, size, 1);
            }
            // Countdowns are rounded up, so 0.2 s left shows as 1 rather than 0.
            view.SetNukeRemainingTime(Mathf.CeilToInt(_nukeBuildingVo.remainingTimeToNextFire));
            view.SetPlaneRemainingTime(Mathf.CeilToInt(_airportHqBuildingVo.planeRemainingTimeToRepair));
        }
        
        private void OnHqBuildingLevelUpdated(HqBuildingVo hqBuildingVo)
        {
            // A case animates only if its ready button is active in the hierarchy at that moment;
            // other building types are ignored.
            switch (hqBuildingVo.buildingType)
            {
                case BuildingType.AIRPORT_BUILDING:
                    if (view.ReadyPlaneButton.gameObject.activeInHierarchy)
                    {
                        view.BuyPlaneButtonParticleSystem.gameObject.SetActive(true);
                        view.BuyPlaneButtonParticleSystem.Play(true);
                        // The mask rises to 0.663056 over 0.4 s, then the delayed action empties
                        // it over 1 s, after which the coin popup and ready colors are applied.
                        view.InGameReadyPlaneMask.DOFillAmount(0.663056f, 0.4f);
                        MonoBehaviourExtension.DoAfterSeconds(() =>
                        {
                            view.InGameReadyPlaneMask.DOFillAmount(0, 1f).OnComplete(() =>
                               {
                                   InstantiatePopUp(PopupType.Coin, view.transform, 20);
                                   // Black queued and white ready is the launch-available look,
                                   // the same colors OnRegister uses when IsLaunchAvailable is
                                   // true.
                                   view.TopQueuedPlaneSprite.color =
                                       Color.black;
                                   view.TopReadyPlaneSprite.color =
                                       Color.white;
                               });
                        }, 0.7f);
                    }
                    break;
                case BuildingType.NUKE_BUILDING:
                    if (view.ReadyNukeButton.gameObject.activeInHierarchy)
                    {
                        view.BuyNukeButtonParticleSystem.gameObject.SetActive(true);
                        view.BuyNukeButtonParticleSystem.Play(true);
                        view.InGameReadyNukeMask.DOFillAmount(0.663056f, 0.4f);
                        MonoBehaviourExtension.DoAfterSeconds(() =>
                        {
                            view.InGameReadyNukeMask.DOFillAmount(0, 1f).OnComplete(() =>
                               {
                                   InstantiatePopUp(PopupType.Coin, view.transform, 20);
                                   view.TopQueuedNukeSprite.color =
                                       Color.black;
                                   view.TopReadyNukeSprite.color =
                                       Color.white;
                               });
                        }, 0.7f);
                    }
                    break;
            }
        }

        private void OnNukeExploded()
        {
            // Restores the ready look after an explosion, undoing the black ready sprite set by
            // OnNukeFired.
            view.TopQueuedNukeSprite.color = Color.black;
            view.TopReadyNukeSprite.color = Color.white;
        }
        
        private void OnNukeFired()
        {
            // Only the ready sprite darkens; the queued sprite keeps its color until
            // OnNukeExploded.
            view.TopReadyNukeSprite.color = Color.black;
        }

        private void OnHqTransferAnimEnded()
        {
            // During an HQ transfer the export view replaces the plane and nuke widgets;
            // OnHqTransferAnimStarted sets the reverse.
            view.TopExportHqView.SetActive(false);
            view.TopPlaneVertical.SetActive(true);
            view.NukeSpoonHolder.SetActive(true);
        }
        
        private void OnHqTransferAnimStarted()
        {
            view.NukeSpoonHolder.SetActive(false);
            view.TopExportHqView.SetActive(true);
            view.TopPlaneVertical.SetActive(false);
        }
        
        private void OnPlayerControlSet(bool allowControl)
        {
            view.TopControlPanel.SetActive(allowControl);
        }
        
        private void OnAirSupportScreenHidden()
        {
            view.NukePanelConnectionLine.SetActive(false);
            view.PanelPlaneConnectionLine.SetActive(false);
        }
        
        private void OnAirSupportScreenVisible()
        {
            view.NukePanelConnectionLine.SetActive(true);
            view.PanelPlaneConnectionLine.SetActive(true);
        }

        private void OnAllEnemiesDead()
        {
            // Hides the nuke holder once all enemies are dead; OnHqTransferAnimEnded is the
            // handler here that shows it again.
            view.NukeSpoonHolder.SetActive(false);
        }

        private void OnIdleStarted()
        {
            // Puts both items in the ready colors when idle starts.
            view.TopQueuedPlaneSprite.color = Color.black;
            view.TopReadyPlaneSprite.color = Color.white;
            view.TopQueuedNukeSprite.color = Color.black;
            view.TopReadyNukeSprite.color = Color.white;
        }
        
        #endregion

        public override void OnRegister()
        {
            base.OnRegister();
            gameplaySignals.SetAllowPlayerControl.AddListener(OnPlayerControlSet);
            gameplaySignals.OnIdleStarted.AddListener(OnIdleStarted);
            uiSignals.OnAirSupportScreenHidden.AddListener(OnAirSupportScreenHidden);
            uiSignals.OnAirSupportScreenVisible.AddListener(OnAirSupportScreenVisible);
            gameplaySignals.OnAllEnemyUnitsAreDead.AddListener(OnAllEnemiesDead);
            gameplaySignals.OnHqTransferAnimEnded.AddListener(OnHqTransferAnimEnded);
            gameplaySignals.OnHqTransferAnimStarted.AddListener(OnHqTransferAnimStarted);
            modelSignals.OnHqBuildingLevelUpdated.AddListener(OnHqBuildingLevelUpdated);
            gameplaySignals.OnNukeFired.AddListener(OnNukeFired);
            gameplaySignals.OnNukeExploded.AddListener(OnNukeExploded);

            // Written once as value/max, so 3 of 4 reads 3/4; LateUpdate refreshes the bars but
            // not these texts.
            for (int i = 0; i < 2; i++)
            {
                view.CapacityTexts[i].SetText(runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.Value+"/"+runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.MaxValue);
            }

            // Shows the sum of every currency amount as one number, written only at registration.
            view.TopCoinText.SetText(playerModel.PlayerCurrency.currencies.Sum(item => item.amount).ToString());
            // A launch-available item shows a black queued sprite and white ready sprite;
            // otherwise the colors are reversed.
            switch (runtimeHqModel.SpecialItemBuildingVo[0].IsLaunchAvailable)
            {
                case true:
                    view.TopQueuedPlaneSprite.color = Color.black;
                    view.TopReadyPlaneSprite.color = Color.white;
                    break;
                case false:
                    view.TopQueuedPlaneSprite.color = Color.white;
                    view.TopReadyPlaneSprite.color = Color.black;
                    break;
            }
            switch (runtimeHqModel.SpecialItemBuildingVo[1].IsLaunchAvailable)
            {
                case true:
                    view.TopQueuedNukeSprite.color = Color.black;
                    view.TopReadyNukeSprite.color = Color.white;
                    break;
                case false:
                    view.TopQueuedNukeSprite.color = Color.white;
                    view.TopReadyNukeSprite.color = Color.black;
                    break;
            }

            view.ReadyNukeButton.onClick.AddListener(OnReadyNukeClick);
            view.ReadyPlaneButton.onClick.AddListener(OnReadyPlaneClick);
            // A successful rewarded ad runs the same handler as the ready button, so the item
            // becomes launch-ready without a second click.
            view.NukeRewardedHandler.AdRewardSucceeded += OnReadyNukeClick;
            view.PlaneRewardedHandler.AdRewardSucceeded += OnReadyPlaneClick;
            // The true argument includes inactive children, so drop-box buttons hidden at
            // registration are bound too. Each must carry a RewardedHandler, whose reward starts
            // the rewarded box opening coroutine on this mediator.
            Button[] rewardedButtons = view.DropBoxView.GetComponentsInChildren<Button>(true);
            foreach (var rewardedButton in rewardedButtons)
            {
                rewardedButton.onClick.AddListener(OnDropBoxRewardedClick);
                rewardedButton.GetComponent<RewardedHandler>().onAdRewarded += () =>
                    StartCoroutine(view.DropBoxView.DropBoxOpening(CharacterBoxType.Rewarded));
            }

            view.BuyNukeButton.onClick.AddListener(OnRewardedNukeClick);
            view.BuyPlaneButton.onClick.AddListener(OnRewardedPlaneClick);
            
            // These casts assume GetBuildingByType returns the matching concrete type for each
            // building type; if it does not, the cast throws.
            _airportHqBuildingVo = (AirportHqBuildingVo)runtimeHqModel.GetBuildingByType(BuildingType.AIRPORT_BUILDING);
            _nukeBuildingVo = (NukeBuildingVo)runtimeHqModel.GetBuildingByType(BuildingType.NUKE_BUILDING);
            
            // Starts both ready masks empty before any level-up animation fills them.
            view.InGameReadyNukeMask.DOFillAmount(0 ,0f);
            view.InGameReadyPlaneMask.DOFillAmount(0 ,0f);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            gameplaySignals.SetAllowPlayerControl.RemoveListener(OnPlayerControlSet);
            gameplaySignals.OnIdleStarted.RemoveListener(OnIdleStarted);
            uiSignals.OnAirSupportScreenHidden.RemoveListener(OnAirSupportScreenHidden);
            uiSignals.OnAirSupportScreenVisible.RemoveListener(OnAirSupportScreenVisible);
            gameplaySignals.OnAllEnemyUnitsAreDead.RemoveListener(OnAllEnemiesDead);
            gameplaySignals.OnHqTransferAnimEnded.RemoveListener(OnHqTransferAnimEnded);
            gameplaySignals.OnHqTransferAnimStarted.RemoveListener(OnHqTransferAnimStarted);
            modelSignals.OnHqBuildingLevelUpdated.RemoveListener(OnHqBuildingLevelUpdated);
            gameplaySignals.OnNukeFired.RemoveListener(OnNukeFired);
            gameplaySignals.OnNukeExploded.RemoveListener(OnNukeExploded);

            // RemoveAllListeners clears these buttons entirely, not just the handlers added in
            // OnRegister.
            view.ReadyNukeButton.onClick.RemoveAllListeners();
            view.ReadyPlaneButton.onClick.RemoveAllListeners();
            view.BuyNukeButton.onClick.RemoveAllListeners();
            view.BuyPlaneButton.onClick.RemoveAllListeners();
            view.NukeRewardedHandler.AdRewardSucceeded -= OnReadyNukeClick;
            view.PlaneRewardedHandler.AdRewardSucceeded -= OnReadyPlaneClick;
            // Uses the same inactive-inclusive search as OnRegister, so it finds the same buttons
            // if the hierarchy is unchanged.
            Button[] rewardedButtons = view.DropBoxView.GetComponentsInChildren<Button>(true);
            foreach (var rewardedButton in rewardedButtons)
            {
                rewardedButton.onClick.RemoveAllListeners();
            }
        }
    }
}
