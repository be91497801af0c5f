using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Extensions;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Managers;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Runtime.Extensions.PopupSpawnExtension;
using Button = UnityEngine.UI.Button;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Drives the in-game special strike overlay. Slot 0 of SpecialItemBuildingVo is treated as the
    /// plane and slot 1 as the nuke throughout this class.
    /// </summary>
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

        private AirportHqBuildingVo _airportHqBuildingVo;
        private NukeBuildingVo _nukeBuildingVo;
        #endregion

        #endregion

        /// <summary>
        /// Marks the airport building as launch-ready and consumes one item from slot 0. This
        /// handler is bound to ReadyNukeButton and to the nuke rewarded handler.
        /// </summary>
        private void OnReadyNukeClick()
        {
            _airportHqBuildingVo.IsLaunchAvailable = true;
            gameplaySignals.onConsumeSpecialItem?.Invoke(0,1,_airportHqBuildingVo);
        }

        private void OnRewardedNukeClick()
        {
            AdsManager.OnRewardedAdsUIClicked(AdCategoryType.ReadyPlaneUI);
        }
        
        /// <summary>
        /// Marks the nuke building as launch-ready and consumes one item from slot 1. This handler
        /// is bound to ReadyPlaneButton and to the plane rewarded handler.
        /// </summary>
        private void OnReadyPlaneClick()
        {
            _nukeBuildingVo.IsLaunchAvailable = true;
            gameplaySignals.onConsumeSpecialItem?.Invoke(1,1,_nukeBuildingVo);
        }

        private void OnRewardedPlaneClick()
        {
            AdsManager.OnRewardedAdsUIClicked(AdCategoryType.ReadyNukeUI);
        }

        private void OnDropBoxRewardedClick()
        {
            AdsManager.OnRewardedAdsUIClicked(AdCategoryType.DropBoxUI);
        }

        #region Events
        
        /// <summary>
        /// Runs every frame so the bars follow capacity changes without needing a signal. Only
        /// slots 0 and 1 are read, so the model must hold at least two entries.
        /// </summary>
        private void LateUpdate()
        {
            for (int i = 0; i < 2; i++)
            {
                // The bar scales vertically with Value/MaxValue. For example, 3 of 4 gives 0.75.
                // Once Value reaches MaxValue the scale becomes 0, and the check also keeps
                // MaxValue of 0 from reaching the division.
                float size = runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.Value <
                             runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.MaxValue
                                 ? (float)runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.Value /
                                   runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.MaxValue * 1f
                                 : 0f;
                View.CapacityStatesImage[i].transform.localScale = new Vector3(1, size, 1);
            }
        }
        
        private void OnHqBuildingLevelUpdated(HqBuildingVo obj)
        {
            switch (obj.BuildingType)
            {
                case HqBuildingType.AirportHqBuilding:
                    // The effect plays only while the ready button is visible in the hierarchy.
                    // Updates that arrive while it is hidden change nothing here.
                    if (View.ReadyPlaneButton.gameObject.activeInHierarchy)
                    {
                        View.BuyPlaneButtonParticleSystem.gameObject.SetActive(true);
                        View.BuyPlaneButtonParticleSystem.Play(true);
                        // The mask fills to about two thirds over 0.4 s. After 0.7 s, which leaves
                        // the first tween time to finish, it drains to 0 over 1 s, then a coin
                        // popup appears and the icons switch to the ready colours.
                        View.InGameReadyPlaneMask.DOFillAmount(0.663056f, 0.4f);
                        MonoBehaviourExtension.DoAfterSeconds(() =>
                        {
                            View.InGameReadyPlaneMask.DOFillAmount(0, 1f).OnComplete(() =>
                               {
                                   InstantiatePopUp(PopupType.Coin, View.transform, 20);
                                   View.TopQueuedPlaneSprite.color =
                                       Color.black;
                                   View.TopReadyPlaneSprite.color =
                                       Color.white;
                               });
                        }, 0.7f);
                    }
                    break;
                // This mirrors the airport branch using the nuke mask, particles and icons, with
                // the same timings.
                case HqBuildingType.NukeBuilding:
                    if (View.ReadyNukeButton.gameObject.activeInHierarchy)
                    {
                        View.BuyNukeButtonParticleSystem.gameObject.SetActive(true);
                        View.BuyNukeButtonParticleSystem.Play(true);
                        View.InGameReadyNukeMask.DOFillAmount(0.663056f, 0.4f);
                        MonoBehaviourExtension.DoAfterSeconds(() =>
                        {
                            View.InGameReadyNukeMask.DOFillAmount(0, 1f).OnComplete(() =>
                               {
                                   InstantiatePopUp(PopupType.Coin, View.transform, 20);
                                   View.TopQueuedNukeSprite.color =
                                       Color.black;
                                   View.TopReadyNukeSprite.color =
                                       Color.white;
                               });
                        }, 0.7f);
                    }
                    break;
            }
        }

        private void OnNukeExploded()
        {
            // Black on the queued icon and white on the ready icon is the "ready" look. Other
            // handlers here flip these two colours to show the queued state.
            View.TopQueuedNukeSprite.color = Color.black;
            View.TopReadyNukeSprite.color = Color.white;
        }
        
        /// <summary>
        /// Only the ready icon is darkened. The queued icon keeps its colour until an explosion,
        /// level update or restart resets it.
        /// </summary>
        private void OnNukeFired()
        {
            View.TopReadyNukeSprite.color = Color.black;
        }

        private void OnHqTransferAnimEnded()
        {
            View.TopExportHqView.SetActive(false);
            View.TopPlaneVertical.SetActive(true);
            View.NukeSpoonHolder.SetActive(true);
        }
        
        private void OnHqTransferAnimStarted()
        {
            View.NukeSpoonHolder.SetActive(false);
            View.TopExportHqView.SetActive(true);
            View.TopPlaneVertical.SetActive(false);
        }
        
        private void OnPlayerControlSet(bool allowControl)
        {
            View.TopControlPanel.SetActive(allowControl);
        }
        
        private void OnAirSupportScreenHidden()
        {
            View.NukePanelConnectionLine.SetActive(false);
            View.PanelPlaneConnectionLine.SetActive(false);
        }
        
        private void OnAirSupportScreenVisible()
        {
            View.NukePanelConnectionLine.SetActive(true);
            View.PanelPlaneConnectionLine.SetActive(true);
        }

        private void OnAllEnemiesDead()
        {
            View.NukeSpoonHolder.SetActive(false);
        }

        /// <summary>
        /// A restart shows both strikes as ready, whatever IsLaunchAvailable currently holds in the
        /// model.
        /// </summary>
        private void OnIdleStarted()
        {
            View.TopQueuedPlaneSprite.color = Color.black;
            View.TopReadyPlaneSprite.color = Color.white;
            View.TopQueuedNukeSprite.color = Color.black;
            View.TopReadyNukeSprite.color = Color.white;
        }
        
        #endregion

        /// <summary>
        /// Every subscription made here has a matching removal in OnRemove. Keep the two lists in
        /// step so that handlers do not fire on a removed view.
        /// </summary>
        public override void OnRegister()
        {
            levelSignals.onPlayerControlSet += OnPlayerControlSet;
            levelSignals.onGameRestarted += OnIdleStarted;
            gameplaySignals.onAirSupportScreenHidden += OnAirSupportScreenHidden;
            gameplaySignals.onAirSupportScreenVisible += OnAirSupportScreenVisible;
            gameplaySignals.onAllEnemiesDead += OnAllEnemiesDead;
            gameplaySignals.onHqExportCompleted += OnHqTransferAnimEnded;
            gameplaySignals.onHqExportStarted += OnHqTransferAnimStarted;
            modelSignals.onUpdateHqBuildingVo += OnHqBuildingLevelUpdated;

            for (int i = 0; i < 2; i++)
            {
                // The capacity text is written once, at registration. Later changes only move the
                // bars in LateUpdate.
                View.CapacityTexts[i].SetText(runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.Value+"/"+runtimeHqModel.SpecialItemBuildingVo[i].CapacityVo.MaxValue);
            }

            View.TopCoinText.SetText(playerModel.PlayerDataVo.TotalCollectedMoney.ToString());
            // The initial icon colours come from the model's launch flag. True shows the ready
            // look and false shows the queued look.
            switch (runtimeHqModel.SpecialItemBuildingVo[0].IsLaunchAvailable)
            {
                case true:
                    View.TopQueuedPlaneSprite.color = Color.black;
                    View.TopReadyPlaneSprite.color = Color.white;
                    break;
                case false:
                    View.TopQueuedPlaneSprite.color = Color.white;
                    View.TopReadyPlaneSprite.color = Color.black;
                    break;
            }
            switch (runtimeHqModel.SpecialItemBuildingVo[1].IsLaunchAvailable)
            {
                case true:
                    View.TopQueuedNukeSprite.color = Color.black;
                    View.TopReadyNukeSprite.color = Color.white;
                    break;
                case false:
                    View.TopQueuedNukeSprite.color = Color.white;
                    View.TopReadyNukeSprite.color = Color.black;
                    break;
            }

            View.ReadyNukeButton.onClick.AddListener(OnReadyNukeClick);
            View.ReadyPlaneButton.onClick.AddListener(OnReadyPlaneClick);
            View.NukeRewardedHandler.AdRewardSucceeded += OnReadyNukeClick;
            View.PlaneRewardedHandler.AdRewardSucceeded += OnReadyPlaneClick;
            // The true argument includes inactive children, so drop box buttons that are currently
            // hidden are wired as well.
            Button[] rewardedButtons = View.DropBoxView.GetComponentsInChildren<Button>(true);
            foreach (var rewardedButton in rewardedButtons)
            {
                rewardedButton.onClick.AddListener(OnDropBoxRewardedClick);
                // This lambda is never removed in OnRemove, because only the onClick listeners are
                // cleared there.
                rewardedButton.GetComponent<RewardedHandler>().onAdRewarded += () =>
                    StartCoroutine(View.DropBoxView.DropBoxOpening(CharacterBoxType.Rewarded));
            }

            View.BuyNukeButton.onClick.AddListener(OnRewardedNukeClick);
            View.BuyPlaneButton.onClick.AddListener(OnRewardedPlaneClick);
            
            // These casts assume FindHqBuildingVo returns the matching concrete type for each
            // building type; if it does not, the cast throws.
            _airportHqBuildingVo = (AirportHqBuildingVo)runtimeHqModel.FindHqBuildingVo(HqBuildingType.AirportHqBuilding);
            _nukeBuildingVo = (NukeBuildingVo)runtimeHqModel.FindHqBuildingVo(HqBuildingType.NukeBuilding);
            
            // A zero-duration tween resets both masks to empty at registration.
            View.InGameReadyNukeMask.DOFillAmount(0 ,0f);
            View.InGameReadyPlaneMask.DOFillAmount(0 ,0f);
        }

        public override void OnRemove()
        {
            levelSignals.onPlayerControlSet -= OnPlayerControlSet;
            levelSignals.onGameRestarted -= OnIdleStarted;
            gameplaySignals.onAirSupportScreenHidden -= OnAirSupportScreenHidden;
            gameplaySignals.onAirSupportScreenVisible -= OnAirSupportScreenVisible;
            gameplaySignals.onAllEnemiesDead -= OnAllEnemiesDead;
            gameplaySignals.onHqExportCompleted -= OnHqTransferAnimEnded;
            gameplaySignals.onHqExportStarted -= OnHqTransferAnimStarted;
            modelSignals.onUpdateHqBuildingVo -= OnHqBuildingLevelUpdated;

            View.ReadyNukeButton.onClick.RemoveAllListeners();
            View.ReadyPlaneButton.onClick.RemoveAllListeners();
            View.BuyNukeButton.onClick.RemoveAllListeners();
            View.BuyPlaneButton.onClick.RemoveAllListeners();
            View.NukeRewardedHandler.AdRewardSucceeded -= OnReadyNukeClick;
            View.PlaneRewardedHandler.AdRewardSucceeded -= OnReadyPlaneClick;
            // The button lookup is repeated with inactive children included, so that the same set
            // wired in OnRegister is cleared here.
            Button[] rewardedButtons = View.DropBoxView.GetComponentsInChildren<Button>(true);
            foreach (var rewardedButton in rewardedButtons)
            {
                rewardedButton.onClick.RemoveAllListeners();
            }
        }
    }
}
