/*
 * Drives the economy through the game's own loop, feeding it commands through GameRun.Run:
 * joystick axes, frame steps and a "screen" dump of the HUD and world. Each test boots a fresh
 * run, walks the player into zones with WalkTo, sometimes sets the wallet directly, then checks
 * building models, the player model, view fields and the screen text. The helpers read live state
 * on every access, so a value is current only when it is read. Tests that restart keep the data
 * path from GameRun.Boot, quit the host and boot again with that path, so the saved state carries
 * over.
 */
using System.Linq;
using System.Reflection;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.Rank;
using Runtime.Signals;
using Runtime.Views.Screens;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The player's economy, played on the host's keyboard: walking, the dispenser, paying at upgrade slots, the rank
    /// area, the tents' soldiers, the storage box, the exchange and the HUD.
    /// </summary>
    public class EconomyTests
    {
        /// <summary>
        /// Resolves a model from the current run; call it only after GameRun.Boot, because each
        /// boot replaces what it returns.
        /// </summary>
        private static T Model<T>() => GameRun.Get<T>();
        /// <summary>
        /// Finds the scene's PlayerSoldier again on every read, so it follows the player object
        /// after a restart.
        /// </summary>
        private static PlayerSoldier Player => Object.FindObjectOfType<PlayerSoldier>();
        /// <summary>
        /// The player's grey tag count, read fresh from the wallet each time; tests compare it
        /// before and after paying.
        /// </summary>
        private static int Grey => Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY);
        /// <summary>
        /// Looks a building's runtime value object up by its id in the HQ model, for example
        /// "HQ_Tent_1".
        /// </summary>
        private static HqBuildingVo Building(string id) => Model<IRuntimeHqModel>().GetBuildingById(id);

        /// <summary>Boots and lets the level start.</summary>
        private static void Start()
        {
            GameRun.Boot();
            // Three hundred frames let the level finish starting before any input is given.
            GameRun.Run("step 300");
        }

        /// <summary>Walks with the joystick along z, then along x (the player covers 5 units a second), then stops.</summary>
        private static void WalkTo(float x, float z, bool zFirst = true)
        {
            // Moves along one axis only. The step count is the distance times 12, because 5 units
            // a second makes 1/12 unit a frame. Walking 6 units takes 72 steps and 2.5 units takes
            // 30. The axis is zeroed afterwards so the player stops there.
            void Leg(bool alongZ)
            {
                var position = Player.transform.position;
                var distance = alongZ ? z - position.z : x - position.x;
                // Skips a leg that is already within 0.05 units, so a zero-step run is never sent.
                if (Mathf.Abs(distance) < 0.05f) return;
                var sign = distance > 0 ? "1" : "-1";
                GameRun.Run(alongZ ? $"axis 0 {sign}" : $"axis {sign} 0", $"step {Mathf.RoundToInt(Mathf.Abs(distance) * 12)}", "axis 0 0");
            }

            // The zFirst flag sets the route, z then x by default, and the route decides which
            // zones the player crosses on the way.
            Leg(zFirst);
            Leg(!zFirst);
        }

        /// <summary>Takes the level's starting money from the dispenser.</summary>
        private static void TakeStartingMoney()
        {
            // Stands on the dispenser at (0, -6). The 150 extra frames give it time to pay out all
            // 20 starting tags.
            WalkTo(0, -6);
            GameRun.Run("step 150");
        }

        /// <summary>Pays the rank area's first level, which ranks the player up to rank 1.</summary>
        private static void RankUp()
        {
            // Ten grey tags is exactly the rank area's first level: five steps of 2.
            Model<IPlayerModel>().PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 10);
            // Goes up to z = 2 first, then left to the rank area at (-6, 2).
            WalkTo(0, 2);
            WalkTo(-6, 2);
        }

        [Fact]
        public void JoystickMovesThePlayerAndReleasingItStopsHim()
        {
            Start();

            // Sixty frames of full forward input is one second, which is 5 units at most. The
            // lower bound of 4.5 leaves room for acceleration.
            GameRun.Run("axis 0 1", "step 60");
            Assert.InRange(Player.transform.position.z, 4.5f, 5f);
            var z = Player.transform.position.z;
            // After the axis is released, 60 more frames must not move x past 5, and z must stay
            // where the first leg left it, within 0.1.
            GameRun.Run("axis 1 0", "step 60", "axis 0 0", "step 60");
            Assert.InRange(Player.transform.position.x, 4.5f, 5f);
            Assert.Equal(z, Player.transform.position.z, 0.1f);
        }

        [Fact]
        public void DispenserPaysTheLevelsStartingMoneyToThePlayerAndTheHud()
        {
            Start();
            // Before anyone takes it, the dispenser holds the 20 starting tags itself.
            Assert.Equal(20, Building("HQ_Dispanser_1").currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY));

            TakeStartingMoney();

            Assert.Equal(20, Grey);
            Assert.Equal(0, Building("HQ_Dispanser_1").currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY));
            Assert.Contains("greyTagCount: text=20", GameRun.Run("screen"));
            // The level's own starting money is not spent with the dispenser's.
            Assert.Equal(20, Model<ILevelConfigDataModel>().GetLevelCycled(0).startingMoney.GetCurrency(CurrencyType.DOG_TAG_GREY));
        }

        [Fact]
        public void PayingAtTheTentsUpgradeSlotRaisesItsLevel()
        {
            Start();
            TakeStartingMoney();

            // The tent's upgrade slot is at (-6, -4). Thirty frames there are enough for its
            // 10-tag level to be paid from the 20 taken.
            WalkTo(-6, -4);
            GameRun.Run("step 30");

            var tent = Building("HQ_Tent_1");
            Assert.Equal(1, tent.buildingStatsVo.buildingLevel);
            // The spawner's own level must follow the building's stats level.
            Assert.Equal(1, ((SpawnerHqBuildingMono)tent.Mono).spawnerBuildingVo.HqLevel);
            Assert.Equal(0, tent.currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY));
            // At its last level the tent takes no more money.
            Assert.Equal(10, Grey);
            Assert.Contains("greyTagCount: text=10", GameRun.Run("screen"));
            // Only the rank area ranks the player up.
            Assert.Equal(0, Model<IPlayerModel>().playerRankIndex);
        }

        [Fact]
        public void UpgradeSlotTakesNothingFromAPlayerWhoCannotPayAStep()
        {
            Start();
            WalkTo(-6, -4);
            GameRun.Run("step 30");

            // With an empty wallet, the slot neither raises the level nor collects part of a step.
            Assert.Equal(0, Building("HQ_Tent_1").buildingStatsVo.buildingLevel);
            Assert.Equal(0, Building("HQ_Tent_1").currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY));
        }

        [Fact]
        public void LeavingTheUpgradeSlotStopsThePayment()
        {
            Start();
            TakeStartingMoney();
            WalkTo(0, 2);
            // From (0, 2), the player walks 57 frames (4.75 units) toward the rank area, into its
            // slot partway through paying. Then he walks 30 frames (2.5 units) back out. The
            // wallet must end between 1 and 19 and must not change over 60 more frames.
            GameRun.Run("axis -1 0", "step 57", "axis 1 0", "step 30", "axis 0 0");
            var left = Grey;
            GameRun.Run("step 60");

            Assert.InRange(left, 1, 19);
            Assert.Equal(left, Grey);
        }

        [Fact]
        public void RankAreaLevelsRankThePlayerUpAndTheHudShowsIt()
        {
            Start();
            var wallet = Model<IPlayerModel>().PlayerCurrency;
            wallet.SetCurrency(CurrencyType.DOG_TAG_GREY, 10);
            WalkTo(0, 2);
            WalkTo(-6, 2);

            // Paying the first level's 10 tags ranks the player up. The upgraded screen's private
            // currentRank image and the rank area's private ranks renderer must both show rank 1's
            // sprite, and the progress bar restarts at 0.
            Assert.Equal(1, Model<IPlayerModel>().playerRankIndex);
            var upgraded = Object.FindObjectOfType<RankUpgradedScreensView>();
            Assert.Same(Model<IRankDataModel>().GetRankSprite(1), ((Image)Field(upgraded, "currentRank")).sprite);
            Assert.Same(Model<IRankDataModel>().GetRankSprite(1), ((SpriteRenderer)Field(Building("HQ_RankArea_1").Mono, "ranks")).sprite);
            Assert.Contains("progress: fillAmount=0\n", GameRun.Run("screen").Replace("\r", ""));

            // The second level costs 20. Paying 8 of them gives a fill of 8/20 = 0.4, and the 12
            // more that follow complete it and empty the wallet.
            wallet.SetCurrency(CurrencyType.DOG_TAG_GREY, 8);
            GameRun.Run("step 5");
            Assert.Contains("progress: fillAmount=0.4\n", GameRun.Run("screen").Replace("\r", ""));
            wallet.SetCurrency(CurrencyType.DOG_TAG_GREY, 12);
            GameRun.Run("step 5");
            Assert.Equal(2, Building("HQ_RankArea_1").buildingStatsVo.buildingLevel);
            // Each level is one rank, whatever the ranks before it; the soldier stack and the storage box follow it.
            Assert.Equal(2, Model<IPlayerModel>().playerRankIndex);
            Assert.Equal(2, Building("HQ_SoliderStack_1").buildingStatsVo.buildingLevel);
            Assert.Equal(2, Building("HQ_StorageBox_1").buildingStatsVo.buildingLevel);
            var progress = Object.FindObjectOfType<RankUpgradeProgressScreensView>();
            // At rank 2 the progress view shows the sprite of the next rank after it, index 3.
            Assert.Same(Model<IRankDataModel>().GetRankSprite(3), ((Image)Field(progress, "nextRank")).sprite);
            Assert.Equal(0, wallet.GetCurrency(CurrencyType.DOG_TAG_GREY));
        }

        [Fact]
        public void StepsPaidAtTheRankAreaCountAfterARestart()
        {
            var dataPath = GameRun.Boot();
            GameRun.Run("step 300");
            // Four tags pay two of the first level's five 2-tag steps before the restart.
            Model<IPlayerModel>().PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 4);
            WalkTo(0, 2);
            WalkTo(-6, 2);
            Example.Host.Quit();
            GameRun.Boot(dataPath);
            GameRun.Run("step 300");

            // Two of the level's five steps of 2 were paid: the three left finish it.
            Model<IPlayerModel>().PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 6);
            WalkTo(0, 2);
            WalkTo(-6, 2);
            Assert.Equal(1, Building("HQ_RankArea_1").buildingStatsVo.buildingLevel);
        }

        [Fact]
        public void RankLockedExchangeIsHiddenAndTakesNoMoney()
        {
            Start();
            TakeStartingMoney();
            WalkTo(0, -10);
            WalkTo(-9, -10);
            GameRun.Run("step 60");

            Assert.False(Building("HQ_ExchangeBuilding_1").IsUnlocked);
            Assert.DoesNotContain("HQ_ExchangeBuilding_1", GameRun.Run("screen"));
            Assert.Equal(20, Grey);
            Assert.Equal(0, Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_YELLOW));
        }

        [Fact]
        public void RankUpUnlocksTheExchangeAndTheCameraPansToItAndBackToThePlayer()
        {
            Start();
            RankUp();
            // Two frames let the rank-up reach the exchange's unlock, its history entry and the
            // camera switch before the screen is dumped.
            var screen = GameRun.Run("step 2", "screen");

            Assert.True(Building("HQ_ExchangeBuilding_1").IsUnlocked);
            Assert.True(Model<IBuildingUnlockHistoryModel>().HasUnlockedBuilding("HQ_ExchangeBuilding_1"));
            Assert.Contains("HQ_ExchangeBuilding_1 (level 0) at (-9.00, 0.00, -10.00)", screen);
            Assert.Contains("cameras: PLAYER_CAMERA live, follows PlayerPrefab; PAN_CAMERA follows HQ_ExchangeBuilding_1", screen);
        }

        [Fact]
        public void RankUpgradedShowsAroundARankUpOnlyAndTheRankBarShowsAfterIt()
        {
            Start();
            var screen = GameRun.Run("screen").Replace("\r", "");
            Assert.DoesNotContain("screen RankUpgraded\n", screen);
            Assert.Contains("canvasGroup: alpha=0\n", screen);

            RankUp();
            screen = GameRun.Run("step 2", "screen").Replace("\r", "");
            Assert.Contains("screen RankUpgraded\n", screen);
            Assert.DoesNotContain("canvasGroup: alpha", screen);
            Assert.DoesNotContain("screen RankUpgraded\n", GameRun.Run("step 120", "screen").Replace("\r", ""));
        }

        [Fact]
        public void TentSoldiersJoinTheSoldierStackUntilItIsFullAndStandInItsRows()
        {
            Start();
            GameRun.Run("step 1200");

            // Counts only team 0 soldiers that are not the player, so the player and enemies are
            // left out.
            var soldiers = Object.FindObjectsOfType<FootSoldier>().Where(s => s.unitVo.team == 0 && !(s is PlayerSoldier)).ToList();
            var stack = Model<IUnitStackModel>().GetAllUnitsIn("HQ_SoliderStack_1");
            var stackMono = (UnitStackingHqBuildingMono)Building("HQ_SoliderStack_1").Mono;
            Assert.Equal(10, soldiers.Count);
            // Sorting the stack into the scene's soldier order makes the check about membership:
            // every spawned soldier is in the stack and nothing else is. Each one must then stand
            // on the stand point of its own index.
            Assert.Equal(soldiers.Select(s => s.unitVo), stack.OrderBy(u => soldiers.FindIndex(s => s.unitVo == u)));
            Assert.Equal(10, stackMono.unitStackBuildingVo.currentCount);
            for (var i = 0; i < stack.Count; i++)
                Assert.Equal(stackMono.GetWorldStandPointFor(i), stack[i].reference.transform.position);
        }

        [Fact]
        public void AFullSoldierStackStaysAtItsCapacityOverRestarts()
        {
            var dataPath = GameRun.Boot();
            GameRun.Run("step 1200");
            // Every restart spawns from the same saved state, and the count of friendly soldiers
            // must stay at the capacity of 10 each time.
            for (var restart = 0; restart < 2; restart++)
            {
                Example.Host.Quit();
                GameRun.Boot(dataPath);
                GameRun.Run("step 600");
                Assert.Equal(10, Object.FindObjectsOfType<FootSoldier>().Count(s => s.unitVo.team == 0 && !(s is PlayerSoldier)));
            }
        }

        [Fact]
        public void StorageBoxTakesThePlayersMoneyUpToItsCapacityAndGivesItBack()
        {
            Start();
            TakeStartingMoney();
            WalkTo(0, 2);
            // The storage box is at (4, 2). Walking on to (8, 2) later takes the player past it to
            // where the 10 tags come back.
            WalkTo(4, 2);
            // The box holds 10 of the player's 20 tags, and its count shows on it.
            var screen = GameRun.Run("step 90", "screen");

            Assert.Equal(10, Grey);
            Assert.Equal(10, Building("HQ_StorageBox_1").currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY));
            Assert.Contains("inventoryCountText=10 / 10", screen);

            WalkTo(8, 2);
            screen = GameRun.Run("step 60", "screen");
            Assert.Equal(20, Grey);
            // The count text shows the stored amount over the capacity, and it drops to 0 once the
            // tags are returned.
            Assert.Contains("inventoryCountText=0 / 10", screen);
        }

        [Fact]
        public void ExchangeTurnsEveryGreyTagIntoAYellowOne()
        {
            Start();
            // The exchange opens at rank 1.
            RankUp();
            // The player leaves the rank area at (-6, 2) along x first. Going down x = -6 would
            // cross the tent's slot at (-6, -4).
            WalkTo(0, -10, false);
            // The wallet is set only on arrival, so nothing is spent on the way. All 25 are
            // exchanged one to one.
            Model<IPlayerModel>().PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 25);
            WalkTo(-9, -10);
            GameRun.Run("step 60");

            Assert.Equal(0, Grey);
            Assert.Equal(25, Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_YELLOW));
            Assert.Contains("yellowTagCount: text=25", GameRun.Run("screen"));
        }

        [Fact]
        public void ARewardedDropBoxLandsBesideThePlayerAndWalkingIntoItGivesItsTagsToTheHud()
        {
            Start();
            // The rewarded drop box lands 2.5 units ahead of the player on z, one frame after the
            // click.
            Assert.Contains("Building_DropBox_1 at (0.00, 0.00, 2.50)", GameRun.Run("click DropBoxRewardedButton0", "step 1", "screen"));

            WalkTo(0f, 2.5f);
            var screen = GameRun.Run("step 30", "screen");

            Assert.Equal(10, Grey);
            Assert.Contains("greyTagCount: text=10", screen);
            Assert.DoesNotContain("Building_DropBox_1", screen);
            // Once the box is opened it leaves the runtime building model, not just the screen.
            Assert.Empty(Model<Runtime.Model.RuntimeBuildingModel.IRuntimeBuildingModel>().AllBuildings);
        }

        [Fact]
        public void ADropBoxLeftClosedIsBackAfterARestartAndStillOpens()
        {
            var path = GameRun.Boot();
            GameRun.Run("step 300", "click DropBoxRewardedButton0", "step 1");
            Example.Host.Quit();
            GameRun.Boot(path);
            var given = 0;
            // Counts currency changes whose source is the drop box. The reloaded box must raise
            // exactly ten of them.
            Model<ModelSignals>().OnPlayerCurrencyChanged.AddListener(change => given += change.currencySource == CurrencySource.DROP_BOX ? 1 : 0);
            // After the restart, the box is rebuilt from the save as a "(Clone)" object at (2.5,
            // 0.3, 0). The player reaches it by walking along x first.
            Assert.Contains("Building_DropBox_1(Clone) at (2.50, 0.30, 0.00)", GameRun.Run("step 300", "screen"));

            WalkTo(2.5f, 0f, false);

            Assert.Equal(10, given);
            Assert.DoesNotContain("Building_DropBox_1", GameRun.Run("step 1", "screen"));
        }

        [Fact]
        public void WarProgressShowsTheShareOfEnemiesKilled()
        {
            Start();
            var enemy = Object.FindObjectsOfType<FootSoldier>().First(s => s.unitVo.team == 1);
            enemy.TakeDamage(1000);
            GameRun.Run("step 60");

            Assert.Equal(1, Model<IRuntimeLevelDataModel>().runtimeLevelDataVo.killedEnemyUnitCount);
            // One kill gives a fill of 0.33, a third.
            Assert.Contains("blueProgress: fillAmount=0.33", GameRun.Run("screen"));
        }

        [Fact]
        public void AmmoBuildingPressesPaidTagsIntoAmmoThatSoldiersFetchAndItsLevelArmsThePlayer()
        {
            Start();
            Model<IPlayerModel>().PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 30);
            var ammo = (AmmoBuildingVo)Building("HQ_AmmoProducer_1");
            var grabbedAt = new System.Collections.Generic.List<Vector3>();
            Model<GameplaySignals>().OnUnitGrabbedAmmo.AddListener(unit => grabbedAt.Add(unit.reference.transform.position));

            // Into the ammo building's zone: the player pays grey tags, the press turns them into batches.
            GameRun.Run("axis 1 -0.6316", "step 114", "axis 0 0", "step 90");
            Assert.InRange(Grey, 1, 29);
            // The press must have made at least one batch, and at most one batch for each tag paid
            // (30 minus what is left).
            Assert.InRange(ammo.buildingAmmoCount, ammo.batchValue, ammo.batchValue * (30 - Grey));
            Assert.Contains($"HQ_AmmoProducer_1 (level 0) at (12.00, 0.00, -6.00) countText={ammo.buildingAmmoCount}", GameRun.Run("screen"));

            // Its upgrade slot: the next level arms the player with the flamethrower and its projectile.
            WalkTo(14.5f, -6f);
            GameRun.Run("step 30");
            Assert.Equal(1, ammo.HqLevel);
            Assert.Equal(PoolKey.Bullet_Flamethrower, Player.weaponController.currentSelectedWeapon.weaponVo.bulletKey);
            Assert.Contains("PlayerPrefab (team 0, FLAMETHROWER)", GameRun.Run("screen"));

            // New soldiers fetch the batches at the building on their way to the stack.
            GameRun.Run("step 300");
            Assert.NotEmpty(grabbedAt);
            // Every grab was recorded at the building's own position, so soldiers fetch at the
            // building and not elsewhere.
            Assert.All(grabbedAt, at => Assert.Equal(ammo.Mono.transform.position, at));
        }

        [Fact]
        public void AmmoPressTakesThePaidTagsOffItsPileAndPutsItsAmmoVisualsBackAtTheirSize()
        {
            Start();
            Model<IPlayerModel>().PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 5);
            var ammo = (AmmoBuildingVo)Building("HQ_AmmoProducer_1");
            // Records the scales of the private ammo visuals before pressing, so they can be
            // compared once the press is idle.
            var visuals = (MeshRenderer[])Field(ammo.Mono, "ammoVisuals");
            var scales = visuals.Select(v => v.transform.localScale).ToList();
            // The tag prefab's name plus "(Clone)" is the name that pooled tag objects carry.
            var tag = ((GameObject)Field(ammo.Mono, "pfCoinTagRef")).name + "(Clone)";

            // The five tags paid in fly onto the pile and are pressed, each batch moving an ammo visual into the press.
            GameRun.Run("axis 1 -0.6316", "step 114", "axis 0 0", "step 900");

            Assert.Equal(0, Grey);
            Assert.Equal(0, ammo.buildingCurrency);
            // No tag is left at the building but the hidden one its pool made.
            Assert.Single(ammo.Mono.GetComponentsInChildren<Transform>(true), t => t.name == tag);
            // Each visual is back at exactly its starting scale.
            Assert.Equal(scales, visuals.Select(v => v.transform.localScale));
        }

        /// <summary>
        /// Reads an instance field by name, public or not, from the target's runtime type. A
        /// private field declared only on a base class is not found. A name that is not found makes
        /// GetField return null, and the call then throws.
        /// </summary>
        private static object Field(object target, string name) =>
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!.GetValue(target);
    }
}
