/*
 * Exercises ads, purchases, settings, rating, notifications and analytics by booting the game
 * through GameRun and capturing what it prints with Printed. It then counts or matches the log
 * lines written for the ad SDK, the store, the audio sources and each analytics endpoint. Signal
 * listeners added after a boot record results from the running game, so a subscription must follow
 * the boot it listens to. Store.PurchasesSucceed decides whether a store purchase completes. Tests
 * that change shared singletons or resource roots undo that in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Garnodor;
using Runtime.Entity.Units;
using Runtime.Model.IAP;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Signals;
using Runtime.Views.Screens;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// Ads, purchases, settings, rating and analytics, driven through the host; the stand-ins' printed lines show what
    /// reached the ad service, the store page and the analytics endpoints.
    /// </summary>
    public class MetaTests
    {
        /// <summary>
        /// Resolves from the current run only, so values from an earlier boot are stale after a
        /// restart.
        /// </summary>
        private static T Get<T>() => GameRun.Get<T>();

        /// <summary>
        /// Counts non-overlapping literal occurrences. Regex.Escape makes brackets, braces and
        /// quotes in log lines match as plain text.
        /// </summary>
        private static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        /// <summary>
        /// A null data path boots with new save data. Passing an earlier path reloads that save.
        /// The returned path is what a later restart needs.
        /// </summary>
        private static string BootLevel(string dataPath = null)
        {
            var path = GameRun.Boot(dataPath);
            GameRun.Run("step 300");
            return path;
        }

        /// <summary>
        /// The returned list fills as ads finish, so it must be taken before the clicks it should
        /// record.
        /// </summary>
        private static List<(string source, bool result)> RewardedResults()
        {
            var results = new List<(string, bool)>();
            Get<AdSignals>().OnRewardedResult.AddListener((source, result) => results.Add((source, result)));
            return results;
        }

        [Fact]
        public void SpecialItemRewardedButtonsShowAnAdAndGrantTheirReward()
        {
            BootLevel();
            var results = RewardedResults();
            var rearmed = 0;
            var shown = 0;
            Get<ModelSignals>().OnRearmNuke.AddListener(() => rearmed++);
            Get<AdSignals>().OnRewardedShown.AddListener(() => shown++);
            // The three buttons ask for a nuke rearm, a plane repair and a drop box. Five frames
            // between them let each ad finish.
            var printed = Printed("click BuyNukeButton", "step 5", "click BuyPlaneButton", "step 5", "click DropBoxRewardedButton0", "step 5");

            Assert.Equal(3, Count(printed, "[MaxSdk] Show android-rewarded"));
            Assert.Equal(new[] { "RearmNuke", "instant_repair_rearm", "DropBox" },
                results.Where(r => r.result).Select(r => Regex.Replace(r.source, "[0-9]", "")));
            // Only the nuke button raises the rearm signal, while every button shows an ad.
            Assert.Equal((1, 3), (rearmed, shown));
            foreach (var type in new[] { "willDisplay", "displayed", "started" })
                Assert.Contains($"custom RewardedVideoShown {{\"type\":\"{type}\",\"source\":\"RearmNuke\"", printed);
            Assert.Contains("[Bigquery] ad_rewarded_revenue", printed);
            // Time scale must be back at normal speed once the ads are over.
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ARewardedAdThatIsNotLoadedEndsItsRequestSoTheNextAdRewardsOnce()
        {
            BootLevel();
            var results = RewardedResults();
            var rearmed = 0;
            Get<ModelSignals>().OnRearmNuke.AddListener(() => rearmed++);

            // The second click comes before the next ad has loaded.
            GameRun.Run("click BuyNukeButton", "click BuyNukeButton", "step 5", "click BuyNukeButton", "step 5");

            Assert.Contains(("RearmNuke", false), results);
            Assert.Equal(2, results.Count(r => r.result));
            Assert.Equal(2, rearmed);
        }

        [Fact]
        public void InterstitialIsDueOnlyFromTheAdSectionAndBringsTheBannerBack()
        {
            BootLevel();
            // At 60 frames a second, 3800 frames is over a minute, yet no interstitial is shown
            // while the section index is 0.
            var before = Printed("click BuyNukeButton", "step 3800");
            // Moving to section 1 makes the interstitial due within the next 120 frames.
            Get<IRuntimeLevelDataModel>().runtimeLevelDataVo.currentSectionIndex = 1;
            var shown = 0;
            Get<AdSignals>().OnInterShown.AddListener(() => shown++);
            var after = Printed("step 120");

            Assert.DoesNotContain("[MaxSdk] Show android-interstitial", before);
            Assert.Contains("[MaxSdk] HideBanner android-banner", before);
            Assert.Contains("[MaxSdk] Show android-interstitial", after);
            Assert.Equal(1, shown);
            Assert.Contains("custom InterstitialShown {\"type\":\"willDisplay\",\"source\":\"interstitial_timer\"", after);
            Assert.Contains("[MaxSdk] ShowBanner android-banner", after);
            Assert.Contains("{\"path\":\"ad_revenue\",\"revenueData\":{\"adtype\":\"interstitial\"", after);
            // After the show, the value saved under INTERSTITIAL is above 60.
            Assert.True(PlayerPrefs.GetFloat("INTERSTITIAL") > 60f);
        }

        [Fact]
        public void TheSdkCreatesTheBannerAndTheLevelShowsItFromItsStartUnlessNoAdsIsOwned()
        {
            string path = null;
            var boot = Printed(() => path = BootLevel());
            // (?s) lets the dot cross line breaks. Banner creation, the level's Start event and
            // the banner show must come in that order.
            Assert.Matches("(?s)CreateBanner android-banner.*\"state\":\"Start\".*ShowBanner android-banner", boot);

            Store.PurchasesSucceed = true;
            GameRun.Run("click noAdsOutsideOfPanel");
            Example.Host.Quit();
            // The no-ads purchase is saved, so the reloaded level never shows the banner.
            Assert.DoesNotContain("ShowBanner", Printed(() => BootLevel(path)));
        }

        [Fact]
        public void CustomAdUnitDelegatesGetTheirAdsLoadedAndShownUnderTheirIds()
        {
            BootLevel();
            var ads = AdManager.Instance;
            var unit = "custom-1";
            // The delegates build the ad unit id when an ad is shown, so changing unit mid-test
            // changes the next id.
            ads.SetRewardedCustomAdUnitDelegate(() => unit + "-rewarded");
            ads.SetInterstitialCustomAdUnitDelegate(() => unit + "-interstitial");
            try
            {
                var printed = Printed(() =>
                {
                    GameRun.Run("step 2");
                    ads.ShowRewardedAd("custom", null);
                    GameRun.Run("step 2");
                    ads.ShowInterstitialAd("custom");
                    unit = "custom-2";
                    ads.ShowInterstitialAd("custom");
                    GameRun.Run("step 2");
                    ads.ShowInterstitialAd("custom");
                });

                foreach (var id in new[] { "custom-1-rewarded", "custom-1-interstitial", "custom-2-interstitial" })
                    Assert.Contains("[MaxSdk] Show " + id, printed);
            }
            finally
            {
                // The ad manager is a shared instance, so its custom delegates are cleared even
                // when an assertion fails.
                ads.SetRewardedCustomAdUnitDelegate(null);
                ads.SetInterstitialCustomAdUnitDelegate(null);
            }
        }

        [Fact]
        public void NoAdsAsksTheStoreForTheViewsProductAndOncePaidStopsInterstitialsAndTheBannerAndHidesTheBuyButtons()
        {
            BootLevel();
            var iap = Get<IIAPModel>();
            // Purchases fail by default: the store logs the attempt as unpaid and no ownership is
            // recorded.
            var unpaid = Printed("click settingsButton", "click removeAdsButton");
            Assert.Contains("[Store] Purchase com.example.fast.trooper.noads: unpaid", unpaid);
            Assert.False(iap.HasNoAdsPurchased());

            Store.PurchasesSucceed = true;
            var paid = Printed("click noAdsOutsideOfPanel");
            // With the timer zeroed and the ad section active, an interstitial would be due. The
            // no-ads purchase must still keep any show from being logged during the next 120
            // frames.
            AdManager.Instance.TimeToNextInterAd = 0;
            Get<IRuntimeLevelDataModel>().runtimeLevelDataVo.currentSectionIndex = 1;

            Assert.True(iap.HasNoAdsPurchased());
            Assert.Contains("[MaxSdk] HideBanner android-banner", paid);
            Assert.DoesNotContain("[MaxSdk] Show", paid + Printed("step 120"));
            var settings = Object.FindObjectOfType<SettingsScreensView>().transform;
            Assert.False(settings.Find("removeAdsButton").gameObject.activeSelf);
            Assert.False(settings.Find("noAdsOutsideOfPanel").gameObject.activeSelf);
        }

        [Fact]
        public void RestoreBringsBackOnlyWhatWasBought()
        {
            BootLevel();
            var iap = Get<IIAPModel>();
            GameRun.Run("click settingsButton", "click restoreButton");
            Assert.False(iap.HasNoAdsPurchased());

            Store.PurchasesSucceed = true;
            GameRun.Run("click removeAdsButton");
            // Clears the local flag, so only the restore can bring ownership back.
            iap.SetNoAdsPurchased(false);
            // The first restore, before any purchase, must grant nothing; this one, after a real
            // purchase, must.
            GameRun.Run("click restoreButton");

            Assert.True(iap.HasNoAdsPurchased());
        }

        [Fact]
        public void SettingsPanelTogglesSoundAndHapticAndOpensThePrivacyPage()
        {
            BootLevel();
            var player = Get<IPlayerModel>();
            // Sound is pressed once and ends off. Haptic is pressed twice and ends back on.
            var printed = Printed("click settingsButton", "click soundButton", "click hapticButton", "click hapticButton", "click privacyButton");
            var settings = Object.FindObjectOfType<SettingsScreensView>();
            var panel = settings.transform.Find("settingsPanel").gameObject;

            Assert.True(panel.activeSelf);
            Assert.False(player.SoundEnabled);
            Assert.True(player.HapticEnabled);
            Assert.Contains("OpenURL: http://games.example/fast-trooper-privacy", printed);
            GameRun.Run("click closeBGButton");
            Assert.False(panel.activeSelf);
            Assert.True(settings.transform.Find("settingsButton").gameObject.activeSelf);
        }

        [Fact]
        public void SoundSettingSurvivesARestartAndTheToggleShowsIt()
        {
            var path = BootLevel();
            GameRun.Run("click soundButton", "click hapticButton");
            Example.Host.Quit();

            var restart = Printed(() => BootLevel(path));
            // The toggle's second child holds the image whose sprite name shows the saved state.
            var label = Object.FindObjectOfType<SettingsScreensView>().transform.Find("soundButton").GetChild(1).GetComponent<Image>();

            Assert.False(Get<IPlayerModel>().SoundEnabled);
            Assert.Equal("offSprite", label.sprite.name);
            // The tent's soldiers sound as they come, unheard.
            Assert.Contains("[AudioSource] Sounds/NEW_SOLDIER_SPAWNED at volume 0", restart);
            Assert.DoesNotContain("at volume 1", restart);
            // What a mine going off reads before its haptics (no level places a mine).
            Assert.False(Runtime.Utility.PlayerAgent.current.hapticEnabled);
            // Pressing both again turns sound back on at full listener volume and haptics back on.
            GameRun.Run("click soundButton", "click hapticButton");
            Assert.True(Get<IPlayerModel>().SoundEnabled);
            Assert.Equal(1f, AudioListener.volume);
            Assert.True(Runtime.Utility.PlayerAgent.current.hapticEnabled);
        }

        [Fact]
        public void TheLevelsEndIsLoggedAtBothEndpointsAndItsRatingSendsOnlyHighRatingsToTheStore()
        {
            var stars = new List<int>();
            // Both sections charged, won and their flags taken.
            var played = Printed(() =>
            {
                BootLevel();
                Get<UISignals>().RateUs.AddListener(stars.Add);
                foreach (var toChargeArea in new[] { 60, 120 })
                    GameRun.Run("axis 0 1", $"step {toChargeArea}", "axis 0 0", "step 1", "click ChargeButton", "step 900", "axis 0 1", "step 240", "axis 0 0", "step 60");
            });

            foreach (var endpoint in new[] { "[Bigquery]", "[DeltaDNA]" })
            foreach (var state in new[] { "Start", "Success" })
                Assert.Contains(endpoint + " AnalyticsOnLevelChangeState {\"levelID\":0,\"state\":\"" + state + "\"", played);
            // A three-star rating opens nothing, even after rate is pressed. Five stars open the
            // store page. The signal records both ratings in order.
            Assert.DoesNotContain("OpenURL", Printed("click star3", "click rateButton"));
            Assert.Contains("OpenURL: market://details?id=com.company.game", Printed("click star5"));
            Assert.Equal(new[] { 3, 5 }, stars);
            GameRun.Run("click closeButton");
            Assert.False(Object.FindObjectOfType<RateUsScreensView>(true).gameObject.activeSelf);
        }

        [Fact]
        public void UpgradesAreLoggedTheFirstTimeOnlyAndCurrencyChangesAreGrouped()
        {
            BootLevel();
            // The dispenser at (0, -6) pays the starting 20 grey tags; the tent's upgrade slot at (-6, -4) takes 10 of
            // them in five steps and raises the tent a level.
            GameRun.Run("axis 0 -1", "step 72", "axis 0 0", "step 150");
            // The walk is 2 units up to z = -4, then 6 units left to x = -6. Sixty frames into
            // paying, no upgrade-sourced currency line has appeared yet.
            var printed = Printed("axis 0 1", "step 24", "axis -1 0", "step 72", "axis 0 0", "step 60");
            Assert.DoesNotContain("\"source\":\"UPGRADE_BUILDING\"", printed);
            printed += Printed("step 90");

            foreach (var endpoint in new[] { "[Bigquery]", "[DeltaDNA]" })
            {
                Assert.Equal(1, Count(printed, endpoint + " first_upgrade_interact {\"level_id\":\"0\",\"game_id\":\"HQ_Tent_1\""));
                Assert.Equal(1, Count(printed, endpoint + " first_upgrade {\"level_id\":\"0\",\"game_id\":\"HQ_Tent_1\""));
            }
            // The five steps of 2 are logged as one grouped change of -10, leaving a balance of
            // 10.
            Assert.Equal(1, Count(printed, "[Bigquery] currency_changed {\"level\":0,\"currency\":\"DOG_TAG_GREY\",\"amount\":-10,\"balance\":10,\"source\":\"UPGRADE_BUILDING\""));
        }

        [Fact]
        public void AVisitToTheMedicTentIsLoggedOnce()
        {
            BootLevel();
            // The walk is 10 units down and 6 to the right. Five frames there must log the visit
            // once at each endpoint.
            var printed = Printed("axis 0 -1", "step 120", "axis 1 0", "step 72", "axis 0 0", "step 5");

            Assert.Equal(1, Count(printed, "[Bigquery] medic_interacted {\"level\":0"));
            Assert.Equal(1, Count(printed, "[DeltaDNA] medic_interacted {\"level\":0"));
        }

        [Fact]
        public void TheUpgradeSoundPlaysOncePerLevelUpAndNoneAtLoadAndTheSlotPlaysItsClip()
        {
            // Loading a saved or new level plays no upgrade sound.
            Assert.DoesNotContain("Sounds/BUILDING_UPGRADED", Printed(() => BootLevel()));
            // The rank area at (-6, 2) takes 10 grey tags for its first level.
            Get<IPlayerModel>().PlayerCurrency.SetCurrency(Runtime.Enums.CurrencyType.DOG_TAG_GREY, 10);
            // The walk is 2 units up and 6 left, to the rank area.
            var printed = Printed("axis 0 1", "step 24", "axis -1 0", "step 72", "axis 0 0", "step 30");

            Assert.Equal(1, Count(printed, "[AudioSource] Sounds/BUILDING_UPGRADED at volume 1"));
            // The slot's own clip, 34 in the sound list, through the AudioController.
            Assert.Contains("[AudioSource] Sounds/PLANE_IDLE at volume 1", printed);
        }

        [Fact]
        public void TheChargeAreaTheFullWalletAndTheNukesZoneSoundOnce()
        {
            BootLevel();
            GameRun.Run("click BuyNukeButton", "step 5");
            // With 990 grey tags the dispenser's 20 fill the wallet to its warning at 1000.
            Get<IPlayerModel>().PlayerCurrency.SetCurrency(Runtime.Enums.CurrencyType.DOG_TAG_GREY, 990);
            // The route crosses the charge area, the dispenser and the nuke's zone. The earlier
            // nuke purchase must not add a second click sound.
            var printed = Printed("axis 0 1", "step 72", "axis 0 -1", "step 144", "axis 0 0", "step 90",
                "axis 1 0", "step 72", "axis 0 -1", "step 120", "axis 0 0", "step 5");

            foreach (var clip in new[] { "CHARGE_AREA_ENTER", "MAX_CAPACITY", "NUKE_BUTTON_CLICK" })
                Assert.Equal(1, Count(printed, $"[AudioSource] Sounds/{clip} at volume 1"));
        }

        [Fact]
        public void PlaneEnterIsLoggedForThePlaneOnly()
        {
            BootLevel();
            Get<IPlayerModel>().PlayerCurrency.SetCurrency(Runtime.Enums.CurrencyType.DOG_TAG_GREY, 10);

            // The horse mount is taken first, then a fresh boot starts the plane through its
            // button. Only the plane run may log a plane entry.
            var horse = Printed(MountsTests.WalkToMountBuilding);
            Assert.Equal(Runtime.Enums.MountType.HORSE, Get<IPlayerModel>().currentMount);
            BootLevel();
            var plane = Printed("click ReadyPlaneButton", "step 2");

            Assert.DoesNotContain("plane_entered", horse);
            Assert.Contains("[Bigquery] plane_entered {\"level\":0", plane);
        }

        [Fact]
        public void FirstLaunchLogsTheInstallAndEveryLaunchTheSession()
        {
            string path = null;
            // A first boot with a new data path logs install, session, hardware and the
            // advertising id.
            var first = Printed(() => path = GameRun.Boot());
            Example.Host.Quit();
            // Booting again from the same path is no longer a first launch, so only the session is
            // tracked.
            var second = Printed(() => GameRun.Boot(path));

            foreach (var line in new[] { "[Bigquery] Init", "[DeltaDNA] Install {", "[Adjust] trackEvent session", "[Bigquery] hardware_info", "Advertising ID:" })
                Assert.Contains(line, first);
            Assert.DoesNotContain("Install {", second);
            Assert.Contains("[Adjust] trackEvent session", second);
        }

        [Fact]
        public void CustomEventsLoseReservedKeysAndCarryTheAbGroup()
        {
            GameRun.Boot();
            // The reserved key Install is dropped with a warning. Stars passes through, with the
            // AB group and cohort date added.
            var printed = Printed(() => Analytics.LogEvent("bonus", new Dictionary<string, object> { { "Install", 1 }, { "stars", 2 } }));

            Assert.Contains("Warning: Event parameter key is reserved: Install", printed);
            Assert.Matches("\\[DeltaDNA\\] bonus \\{\"stars\":2,\"abTestDefault\":\"[AB]\",\"cohort_date\":0\\}", printed);
        }

        [Fact]
        public void AbTestGroupIsKeptAndCanBeOverriddenAndCleared()
        {
            var path = GameRun.Boot();
            var drawn = Analytics.GetGroupForABTest("Default");
            // Groups are 0 or 1 here, so 1 - drawn is always the other group.
            Analytics.OverrideGroupForABTest("Default", 1 - drawn);

            Assert.Equal(1 - drawn, Analytics.GetGroupForABTest("Default"));
            Example.Host.Quit();
            GameRun.Boot(path);
            Assert.Equal(1 - drawn, Analytics.GetGroupForABTest("Default"));

            Analytics.ClearOverrideGroupForABTest("Default");
            // Once the override is cleared, the group read back equals the value stored in player
            // prefs under the test's name.
            Assert.Equal(Analytics.GetGroupForABTest("Default"), PlayerPrefs.GetInt("Default"));
        }

        [Fact]
        public void MachineLearningHandsTheServersPredictionToItsCallerAndReportsRewardedRevenueByItsAdType()
        {
            // Asked before the SDK's delayed start (10 s after load), the prediction comes all the same.
            GameRun.Boot();
            var answers = new List<(bool prediction, int id)>();
            var features = new Dictionary<string, object> { { "level", 3 }, { "country", "TR" } };
            var printed = Printed(() =>
            {
                MachineLearning.PredictBooleanWithExperiment("ad_frequency", features, (p, id) => answers.Add((p, id)));
                // The answer arrives asynchronously, so the loop steps and sleeps 10 ms up to 1000
                // times until it comes.
                for (var i = 0; i < 1000 && answers.Count < 1; i++)
                {
                    GameRun.Run("step 1");
                    System.Threading.Thread.Sleep(10);
                }
            });

            Assert.True(MachineLearning.IsExperimentActive("ad_frequency"));
            var (prediction, id) = Assert.Single(answers);
            Assert.Contains($"/ml_features response:{{\"result\":{prediction.ToString().ToLower()},\"prediction_id\":{id}}}", printed);
            // At 60 frames a second, 610 frames is just over the 10-second delayed start. After
            // that, a rewarded ad's revenue is reported with its ad type.
            Assert.Contains("{\"path\":\"ad_revenue\",\"revenueData\":{\"adtype\":\"rewarded\",", Printed("step 610", "click BuyNukeButton", "step 5"));
        }

        [Fact]
        public void TheDebugPanelSwitchesTheLevelCallsAirSupportAndItsClearedSaveHoldsAfterARestart()
        {
            var path = BootLevel();
            var player = Get<IPlayerModel>();
            // The debug panel switches to level 1, spawns air support and then walks to the
            // dispenser.
            var switched = Printed("set levelIndex 1", "press SwitchLevel", "step 60", "press SpawnAirSupport", "step 1", "axis 0 -1", "step 72", "axis 0 0", "step 300");

            Assert.Contains("AnalyticsOnLevelChangeState {\"levelID\":1,\"state\":\"Start\"", switched);
            // The left level's updaters went with it: the dispenser's money is logged once.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(switched, @"\[Bigquery\] currency_changed \{""level"":1.*INITIAL_DISPENSER"));
            // The switch must leave a single option container, not one per level.
            Assert.Single(SRDebug.Instance.OptionContainers);
            // Exactly one helicopter exists, and it is on the player's team.
            Assert.Equal(0, Assert.Single(Object.FindObjectsOfType<HelicopterUnit>()).unitVo.team);
            Assert.True(player.PlayerCurrency.GetCurrency(Runtime.Enums.CurrencyType.DOG_TAG_GREY) > 0);
            GameRun.Run("press ClearAllPlayerSave");
            // The cleared save boots back into level 0 with an empty wallet.
            var restart = Printed(() => GameRun.Boot(path)) + Printed("step 60");
            Assert.Contains("AnalyticsOnLevelChangeState {\"levelID\":0,\"state\":\"Start\"", restart);
            Assert.Equal(0, Get<IPlayerModel>().PlayerCurrency.GetCurrency(Runtime.Enums.CurrencyType.DOG_TAG_GREY));
        }

        [Fact]
        public void AdjustStartsBeforeItIsSentAnythingAndItsAttributionIsLogged()
        {
            var printed = Printed(() =>
            {
                GameRun.Boot();
                GameRun.Run("step 1");
            });

            // Cuts the log at the first Adjust line, so it must be the start call.
            Assert.StartsWith("[Adjust] start android-app-token", printed.Substring(printed.IndexOf("[Adjust]")));
            Assert.Contains("[Bigquery] install_attribution {\"network\":\"Organic\"", printed);
        }

        [Fact]
        public void ConsentPanelOpensWhenTheSettingsForceItAndTheChoiceReachesTheSdksAndIsKept()
        {
            GameRun.Boot();
            Assert.Null(Object.FindObjectOfType<DataPermissionPanel>());
            // A Resources folder of its own whose SDK settings turn GDPRTestEnabled on.
            var root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Garnodor"));
            // Copies the real settings from the first root with only the test flag switched on.
            File.WriteAllText(Path.Combine(root, "Garnodor", "Garnodor Settings.json"), File.ReadAllText(
                Path.Combine(Resources.Roots[0], "Garnodor", "Garnodor Settings.json")).Replace("\"GDPRTestEnabled\": false", "\"GDPRTestEnabled\": true"));
            // Putting the folder first makes its settings shadow the real ones. The finally block
            // removes it, so later boots read the defaults.
            Resources.Roots.Insert(0, root);
            try
            {
                var path = "";
                var shown = Printed(() =>
                {
                    path = GameRun.Boot();
                    GameRun.Run("step 120");
                });
                Assert.Contains("page0: text=Game and your data", GameRun.Run("screen"));
                // The game is silent behind the panel, whose toggles start off, showing their off visuals.
                Assert.Contains(" at volume 0", shown);
                Assert.DoesNotContain(" at volume 1", shown);
                var page3 = GameRun.Run("click manageDataSettingsButton", "click page2NextButton", "screen");
                // Two toggles on the third page show their off object and none shows on.
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(page3, "offObject").Count);
                Assert.DoesNotContain("onObject", page3);
                var printed = Printed("click analyticsToggleButton", "click page3AcceptButton", "click iUnderstandButton");
                // After the analytics toggle is pressed and the page is accepted, consent is
                // reported as false to the ad SDK, and the tracking consent values are sent.
                Assert.Contains("[MaxSdk] SetHasUserConsent False", printed);
                Assert.Contains("[Adjust] setTestOptions attConsentKey=1,attConsentValue=1", printed);
                Assert.Null(Object.FindObjectOfType<DataPermissionPanel>());
                // With the panel gone, sound plays at full volume again.
                Assert.Contains(" at volume 1", Printed("step 300"));

                Example.Host.Quit();
                GameRun.Boot(path);
                // The choice is saved, so the reloaded game does not ask again.
                Assert.Null(Object.FindObjectOfType<DataPermissionPanel>());
            }
            finally
            {
                Resources.Roots.Remove(root);
            }
        }

        [Fact]
        public void LevelStartSchedulesTheReminderAndOnlyAPaidFirstPurchaseCancelsIt()
        {
            GameRun.Boot();
            // The reminder is scheduled within the level's first four frames.
            Assert.Contains("[Notifications] easygt_notification_channel: 'Your base needs you'", Printed("step 4"));
            // An unpaid purchase leaves the reminder scheduled.
            Assert.DoesNotContain("[Notifications] all cancelled", Printed("click noAdsOutsideOfPanel"));

            Store.PurchasesSucceed = true;
            Assert.Contains("[Notifications] all cancelled", Printed("click noAdsOutsideOfPanel"));
        }

        [Fact]
        public void SafeAreaKeepsClearOfTheBannerOnlyWhileItShows()
        {
            GameRun.Boot();
            GameRun.Run("step 4");
            var safeArea = Object.FindObjectOfType<ResolveNotch>().GetComponent<RectTransform>();
            // With the banner showing, the safe area is 1010 by 1818. Once no-ads hides the
            // banner, it is the full 1080 by 1920.
            Assert.Equal(new Vector2(1010f, 1818f), safeArea.sizeDelta);

            Store.PurchasesSucceed = true;
            GameRun.Run("click noAdsOutsideOfPanel", "step 1");
            Assert.Equal(new Vector2(1080f, 1920f), safeArea.sizeDelta);
        }
    }
}
