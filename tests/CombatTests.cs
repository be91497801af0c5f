/*
 * Drives the game through GameRun. Boot starts it. Run takes command strings (step frames, set the
 * move axis, click a named button, dump the screen) and returns their output. Printed captures
 * what an action writes to the console, and Model resolves signal groups and models through
 * GameRun.Get. Charge chains these: it boots, lets the stack fill, walks the player into the
 * charge area and presses charge. The combat then plays out in whatever frames the caller steps
 * next, while OnCombatDone appends each result to the list Charge returned. Restarts boot a second
 * time on the data path the first boot returned, so the second run reads the state the first one
 * left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;
using Runtime.Entity.Mounts;
using Runtime.Entity.Tags;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// Combat and the level's progress: charge, win or lose, dog tags, the flag and the sections, the next level, the
    /// player's death and the life savers. The level has two sections: three enemies around z 20 and two at z 50,
    /// with a flag behind each (z 26 and 56); the charge area stands 6 ahead of the HQ.
    /// </summary>
    public class CombatTests
    {
        /// <summary>
        /// Used for models and signal groups alike; each call asks GameRun again rather than
        /// caching, so after a reboot it reaches the new run's instances.
        /// </summary>
        private static T Model<T>() => GameRun.Get<T>();

        /// <summary>
        /// The axis is zeroed and one more frame stepped so the player has stopped before the
        /// caller's next command; Walk(0, 1, 60) pushes forward for 60 frames and then one idle
        /// frame.
        /// </summary>
        private static void Walk(float x, float z, int frames) => GameRun.Run($"axis {x} {z}", $"step {frames}", "axis 0 0", "step 1");

        /// <summary>
        /// Foot soldiers of team 0 with the player left out, so the average positions below measure
        /// the stack's soldiers only.
        /// </summary>
        private static FootSoldier[] Soldiers() => Object.FindObjectsOfType<FootSoldier>().Where(u => u.unitVo.team == 0 && !(u is PlayerSoldier)).ToArray();

        /// <summary>
        /// Filters on team alone, so dead enemies still count as long as FindObjectsOfType finds
        /// them; callers add !isDead where they need the living.
        /// </summary>
        private static BaseUnitMono[] Enemies() => Object.FindObjectsOfType<BaseUnitMono>().Where(u => u.unitVo.team == 1).ToArray();

        /// <summary>
        /// Read anew on every access, so a check after a level change sees the current runtime
        /// level data.
        /// </summary>
        private static Runtime.Data.ValueObject.Wrapper.RuntimeLevelDataVo Level => Model<IRuntimeLevelDataModel>().runtimeLevelDataVo;

        /// <summary>Boots, lets the tent fill the stack for the given frames, walks into the charge area and charges;
        /// the combat results are collected as they come.</summary>
        private static List<bool> Charge(int frames)
        {
            GameRun.Boot();
            var results = new List<bool>();
            // The listener goes on before any frame runs, so no combat result is missed; the list
            // keeps filling after Charge returns, as the caller steps more frames.
            Model<GameplaySignals>().OnCombatDone.AddListener(results.Add);
            // Charge(300) gives the tent time to fill the stack and the fights below are won;
            // Charge(1) leaves it nearly empty and the combat is lost.
            GameRun.Run($"step {frames}");
            Walk(0, 1, 60);
            // No frames are stepped after the click; the combat runs in the caller's later steps.
            GameRun.Run("click ChargeButton");
            return results;
        }

        /// <summary>Wins the first section's combat.</summary>
        private static List<bool> WinFirstSection()
        {
            var results = Charge(300);
            // 900 frames after the charge are enough for results to read [true] in the checks that
            // use this.
            GameRun.Run("step 900");
            return results;
        }

        /// <summary>Wins the first section's combat, quits and starts again on the same saved data.</summary>
        private static void RestartAfterTheFirstSectionsWin()
        {
            // The data path is kept so the second boot loads what this run left there.
            var dataPath = GameRun.Boot();
            GameRun.Run("step 300");
            Walk(0, 1, 60);
            GameRun.Run("click ChargeButton", "step 900");
            // Quitting first ends this run, so the reboot starts from the saved data alone.
            Example.Host.Quit();
            GameRun.Boot(dataPath);
        }

        [Fact]
        public void ChargeSendsTheSoldiersAtTheNearestEnemyCluster()
        {
            GameRun.Boot();
            GameRun.Run("step 300");
            Walk(0, 1, 60);
            // The charge button only shows once the 60 frames of walking have brought the player
            // into the charge area.
            Assert.Contains("screen ChargeButton\n", GameRun.Run("screen").Replace("\r", ""));
            var before = Soldiers().Average(s => s.transform.position.z);

            GameRun.Run("click ChargeButton", "step 90");

            Assert.DoesNotContain("screen ChargeButton", GameRun.Run("screen"));
            var charging = Soldiers().Where(s => s.currentTargetCombatUnit).ToArray();
            Assert.NotEmpty(charging);
            // The range 19 to 23 holds the first section's cluster around z 20, the nearer of the
            // two; no soldier is sent at the cluster at z 50.
            Assert.All(charging, s => Assert.InRange(s.currentTargetCombatUnit.transform.position.z, 19f, 23f));
            // The soldiers' mean z must have grown by more than 3 in the 90 frames after the
            // click.
            Assert.True(Soldiers().Average(s => s.transform.position.z) > before + 3f);
            // Only enemies short of z 30 are checked, the first section's, each of which now
            // targets a team 0 unit; the second section at z 50 is left out.
            Assert.All(Enemies().Where(e => e.transform.position.z < 30f), e => Assert.Equal(0, e.currentTargetCombatUnit.unitVo.team));
        }

        [Fact]
        public void ThePaidTankHangarFillsTheTankStackAndItsTanksJoinTheCharge()
        {
            GameRun.Boot();
            GameRun.Run("step 300");
            // The player walks back from the charge area to the dispenser and waits there, as the
            // restart and hand-over cases below also do, which pays the grey tags the hangar
            // costs.
            Walk(0, -1, 72);
            GameRun.Run("step 150");
            // No tank exists yet, so every tank found later comes from the hangar paid here.
            Assert.Empty(Object.FindObjectsOfType<TankUnit>());

            // The hangar's upgrade slot stands 12 west of the dispenser; three tanks come 5 seconds apart.
            Walk(-1, 0, 144);
            // These frames, after the 144 spent walking to the slot, leave room for the payment
            // and three tanks 5 seconds apart.
            GameRun.Run("step 780");
            var hq = Model<IRuntimeHqModel>();
            Assert.True(hq.GetBuildingById("HQ_TankHangar_1").IsUnlocked);
            var stack = (UnitStackingHqBuildingMono)hq.GetBuildingById("HQ_Tank_Stack_1").Mono;
            // Tanks are listed in their stack order, so index i is the one whose stand point
            // GetWorldStandPointFor(i) gives.
            var tanks = Model<Runtime.Model.Mechanics.IUnitStackModel>().GetAllUnitsIn("HQ_Tank_Stack_1").Select(vo => (TankUnit)vo.reference).ToList();
            Assert.Equal(3, tanks.Count);
            for (var i = 0; i < tanks.Count; i++)
                Assert.InRange(Vector3.Distance(stack.GetWorldStandPointFor(i), tanks[i].transform.position), 0f, 0.2f);

            // North, then east, bringing the player back into the charge area so the button can be
            // clicked.
            Walk(0, 1, 144);
            Walk(1, 0, 144);
            GameRun.Run("click ChargeButton", "step 60");

            // One tank in three attacks: it drives at an enemy of the first section, its turret turned on it, and in
            // the first second one shell, its first, has hit it.
            var attacking = Assert.Single(tanks, t => t.currentTargetCombatUnit);
            var target = attacking.currentTargetCombatUnit;
            Assert.InRange(target.transform.position.z, 19f, 23f);
            Assert.Same(target.transform, attacking.aimAt);
            Assert.True(attacking.isAimed);
            var standPoint = stack.GetWorldStandPointFor(tanks.IndexOf(attacking));
            // The tank is now more than 3 closer to its target than its stand point is, so it has
            // driven out of the stack.
            Assert.True(Vector3.Distance(attacking.transform.position, target.transform.position) < Vector3.Distance(standPoint, target.transform.position) - 3f);
            // Health is down by exactly one damage value: one shell and no more has hit.
            Assert.Equal(target.GetMaxHealth() - attacking.damage.value, target.GetHealth());
        }

        [Fact]
        public void AWonCombatClearsItsSectionOnlyAndCountsOnlyEnemyKills()
        {
            var levelSuccess = 0;
            var allDead = 0;
            var results = Charge(300);
            // Added after Charge returns but before any combat frame runs, so these counters cover
            // the whole combat.
            Model<LevelSignals>().LevelSuccess.AddListener(() => levelSuccess++);
            Model<GameplaySignals>().OnAllEnemyUnitsAreDead.AddListener(() => allDead++);
            var printed = GameRun.Printed(() => GameRun.Run("step 900"));

            // One combat, won.
            Assert.Equal(new[] { true }, results);
            // Kills in a combat are no non-combat deaths.
            Assert.DoesNotContain("enemy_dead_non_combat", printed);
            // Two living enemies remain: the second section's.
            Assert.Equal(2, Enemies().Count(e => !e.isDead));
            // Enemies() does not drop the dead, so this also shows that the first section's three
            // dead are no longer found in the scene.
            Assert.All(Enemies(), e => Assert.Equal(50f, e.transform.position.z, 3));
            // Three kills, one for each of the first section's enemies.
            Assert.Equal(3, Level.killedEnemyUnitCount);
            Assert.True(Level.allEnemyUnitsAreDead);
            // The third kill, which leaves none to kill, tells it once.
            Assert.Equal(1, allDead);
            // The player still stands in the charge area, which offers no charge at a cleared section.
            Assert.DoesNotContain("screen ChargeButton", GameRun.Run("step 2", "screen"));
            // Winning a section is not winning the level: no LevelSuccess, and the level index
            // stays 0.
            Assert.Equal(0, levelSuccess);
            Assert.Equal(0, Model<IPlayerModel>().currentLevelIndex);
        }

        [Fact]
        public void ANukeFiredInAChargeStrikesTheLargestClusterThoughTheChargeTookItAsTheNearest()
        {
            var results = Charge(300);
            // The nuke is clicked 10 frames into the charge, and 600 frames let both the strike
            // and the combat end.
            GameRun.Run("step 10", "click ReadyNukeButton", "step 600");

            Assert.Equal(new[] { true }, results);
            // The two survivors both stand at z 50: the first section's three, the largest cluster
            // and also the nearest, took the strike.
            Assert.Equal(new[] { 50f, 50f }, Enemies().Where(e => !e.isDead).Select(e => e.transform.position.z));
        }

        [Fact]
        public void ALostCombatFailsTheLevelAndTheChargeCanBeTriedAgain()
        {
            var levelFail = 0;
            // With one frame of filling the stack is too thin and the combat is lost.
            var results = Charge(1);
            Model<LevelSignals>().LevelFail.AddListener(() => levelFail++);
            GameRun.Run("step 600");

            Assert.Equal(new[] { false }, results);
            // One lost combat fails the level exactly once.
            Assert.Equal(1, levelFail);
            // The button shows again, so the same charge can be retried.
            Assert.Contains("screen ChargeButton\n", GameRun.Run("screen").Replace("\r", ""));
        }

        [Fact]
        public void TheAirSupportOfferedInAChargeBringsByItsAdAHelicopterThatHurtsTheEnemies()
        {
            Charge(1);
            // With the charge just launched from a near-empty stack, the screen dump shows the air
            // support offer.
            Assert.Contains("screen AirSupportRequest\n", GameRun.Run("screen").Replace("\r", ""));

            // The click shows a rewarded ad; the run prints its show line, which the next check
            // looks for.
            var printed = GameRun.Printed(() => GameRun.Run("click AirSupportRewardedButton", "step 60"));

            Assert.Contains("[MaxSdk] Show android-rewarded", printed);
            // Exactly one helicopter exists, and it fights for team 0.
            Assert.Equal(0, Assert.Single(Object.FindObjectsOfType<HelicopterUnit>()).unitVo.team);
            // Only two of the five enemies are alive after 60 frames; the first section's three
            // are down.
            Assert.Equal(2, Enemies().Count(e => !e.isDead));
            Assert.DoesNotContain("screen AirSupportRequest\n", GameRun.Run("screen").Replace("\r", ""));
        }

        [Fact]
        public void AnAirSupportOfferNotTakenRunsOutAndCloses()
        {
            Charge(1);
            // InvariantCulture keeps the parse working where the decimal separator is a comma.
            var fill = System.Text.RegularExpressions.Regex.Match(GameRun.Run("step 150", "screen"), "timerImage: fillAmount=([0-9.]+)");
            // After 150 frames the timer stands near half. If it runs down evenly, it ends near
            // 300 frames, which the 160 frames more (310 in all) pass.
            Assert.InRange(float.Parse(fill.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 0.4f, 0.6f);

            Assert.DoesNotContain("screen AirSupportRequest", GameRun.Run("step 160", "screen"));
            // The offer ran out without a click, so no helicopter came.
            Assert.Empty(Object.FindObjectsOfType<HelicopterUnit>());
        }

        [Fact]
        public void DeadEnemiesDropDogTagsThePlayerPicksUp()
        {
            WinFirstSection();
            var tags = Object.FindObjectsOfType<StackableCurrency>();
            // One tag for each of the three dead enemies, each lying where its enemy fell near z
            // 20.
            Assert.Equal(3, tags.Length);
            Assert.All(tags, t => Assert.InRange(t.transform.position.z, 19f, 23f));

            // 206 frames north bring the player over one of the three tags.
            Walk(0, 1, 206);

            Assert.Equal(1, Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY));
            // The HUD shows the new count once 60 frames have passed.
            Assert.Contains("greyTagCount: text=1", GameRun.Run("step 60", "screen"));
            Assert.Equal(2, Object.FindObjectsOfType<StackableCurrency>().Length);
            // The tag taken is deactivated rather than removed, and it keeps interaction enabled.
            var taken = tags.Single(t => !t.gameObject.activeSelf);
            Assert.False(taken.disableInteraction);
        }

        [Fact]
        public void DogTagsLeftOnTheGroundLieThereAfterARestartAndTheHandlersAfterThemRun()
        {
            RestartAfterTheFirstSectionsWin();
            // 300 frames let the restart's restore handlers run before counting.
            GameRun.Run("step 300");

            // All three tags are back on the ground after the restart.
            Assert.Equal(3, Object.FindObjectsOfType<StackableCurrency>().Length);
            // The dispenser's handler is started after the one that restores the tags.
            Walk(0, -1, 72);
            GameRun.Run("step 150");
            // 20 grey tags have reached the player at the dispenser after the restart.
            Assert.Equal(20, Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY));
        }

        [Fact]
        public void EnemiesKilledBeforeARestartStayOffTheFieldAndTheirFlagCompletesTheSectionAndTheNextLevelStartsAfresh()
        {
            RestartAfterTheFirstSectionsWin();
            GameRun.Run("step 60");

            // Only the second section's two enemies stand; nothing shoots the player near the first section's place.
            Assert.Equal(new[] { 50f, 50f }, Enemies().Select(e => e.transform.position.z));
            // After the reboot the player walks toward the first section's old place, where nobody
            // stands now.
            Walk(0, 1, 150);
            GameRun.Run("step 120");
            var player = Model<IRuntimeUnitModel>().GetPlayer().unitStatsVo;
            // Full health means no shot reached him on the way.
            Assert.Equal(player.maxHealth, player.currentHealth);
            // The further 165 frames reach the first section's flag at z 26; its completion prints
            // as section 0 of level 0.
            Assert.Contains("section_completed {\"level\":0,\"section\":0", GameRun.Printed(() => Walk(0, 1, 165)));

            // The next level starts from its own progress, not from the last save of the level before.
            GameRun.Run("step 59", "axis 0 1", "step 60", "axis 0 0");
            // GameRun's own helpers win the second section's charge and take its flag, which ends
            // level 0.
            GameRun.ChargeAndWin();
            GameRun.CaptureTheFlag();
            GameRun.Run("step 60");
            Assert.Equal(1, Model<IPlayerModel>().currentLevelIndex);
            // The next level's kill count and all-dead flag start fresh rather than carrying over
            // the saved values.
            Assert.Equal(0, Level.killedEnemyUnitCount);
            Assert.False(Level.allEnemyUnitsAreDead);
            // No grounded dog tags are carried into the next level.
            Assert.Empty(Model<IRuntimeLevelDataModel>().groundedDogTags.groundedDogTags);
            // The first section's three enemies stand again, with the second's two.
            Assert.Equal(5, Enemies().Count(u => !u.isDead));
        }

        [Fact]
        public void TagsHandedToTheDispenserAtTheSectionsEndAreNoLongerPickedUp()
        {
            WinFirstSection();
            // The player takes the middle tag on his way to the flag; the two left go to the dispenser.
            Walk(0, 1, 250);
            // 60 frames let the flag's capture settle before turning back.
            GameRun.Run("step 60");
            // South, then west, to the dispenser, where the tags left over are handed in.
            Walk(0, -1, 72);
            Walk(-1, 0, 24);

            var dispenser = Model<IRuntimeHqModel>().GetBuildingById("HQ_Dispanser_1").currencyVo.GetCurrency(CurrencyType.DOG_TAG_GREY);
            // Summing the dispenser's stock and the player's count makes the check independent of
            // how the grey tags were split between them.
            Assert.Equal(23, dispenser + Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY));
        }

        [Fact]
        public void AWonCombatKeepsThePlayerAndTheLifeSaverInTheUnitModel()
        {
            WinFirstSection();

            // The life saver is still listed among the units after the combat.
            Assert.Contains(Model<IRuntimeUnitModel>().AllUnits, u => u.unitType == UnitType.LIFE_SAVER);
            GameRun.Run("click ReadyPlaneButton", "step 2");
            // After two frames the plane mount is the player's current mount, read through the
            // unit model's player entry.
            Assert.IsType<PlaneMount>(((PlayerSoldier)Model<IRuntimeUnitModel>().GetPlayer().reference).currentMount);
        }

        [Fact]
        public void TheCapturedFlagCompletesTheSectionAndMovesTheHqForward()
        {
            WinFirstSection();
            // HQ building z by id, taken before the flag, for comparing after it.
            var hq = Object.FindObjectsOfType<BaseHqBuildingMono>().ToDictionary(b => b.hqBuildingVo.id, b => b.transform.position.z);

            Walk(0, 1, 250);
            GameRun.Run("step 60");

            // The captured flag moved play to section 1, with that section's two enemies and no
            // kills yet.
            Assert.Equal(1, Level.currentSectionIndex);
            Assert.Equal(2, Level.enemyUnitCount);
            Assert.Equal(0, Level.killedEnemyUnitCount);
            // Every HQ building moved exactly 30 forward: the section spacing, from enemies at 20
            // to 50 and flags at 26 to 56. The charge area, for example, goes from 6 to 36.
            Assert.All(Object.FindObjectsOfType<BaseHqBuildingMono>(), b => Assert.Equal(hq[b.hqBuildingVo.id] + 30f, b.transform.position.z, 3));
            // The HQ manager's scale is still one after the move.
            Assert.Equal(Vector3.one, Object.FindObjectOfType<Runtime.Views.Managers.BuildingManager.HqBuildingManagerView>().transform.localScale);
            Assert.Contains("screen CaptureEnemyFlagHint", GameRun.Run("screen"));
        }

        [Fact]
        public void TheLastSectionWonLeavesItsFlagToTakeAndTheFlagStartsTheNextLevel()
        {
            List<bool> results = null;
            var fallen = 0;
            var warProgress = "";
            // Everything runs inside Printed so the console can be searched for exceptions at the
            // end.
            var console = GameRun.Printed(() =>
            {
                results = WinFirstSection();
                Walk(0, 1, 250);
                GameRun.Run("step 120");
                // The screen is taken 120 frames into the second section, before its charge.
                warProgress = GameRun.Run("screen").Replace("\r", "");
                Walk(0, 1, 120);
                // A further 120 frames north bring the player into the moved charge area, where
                // the charge is offered again.
                Assert.Contains("screen ChargeButton", GameRun.Run("screen"));
                // Counts deaths of player faction units only, so fallen > 0 shows the second
                // combat cost the player some units.
                Model<GameplaySignals>().OnUnitDied.AddListener(vo => fallen += vo.faction == Faction.Player ? 1 : 0);
                GameRun.Run("click ChargeButton", "step 1800");
                // After the second win the level index and section stay put until the flag is
                // taken.
                Assert.Equal(0, Model<IPlayerModel>().currentLevelIndex);
                Assert.Equal(1, Level.currentSectionIndex);
                // 250 frames north bring the player to the last flag at z 56.
                Walk(0, 1, 250);
                GameRun.Run("step 60");
            });

            // The loaded section shows its own two enemies on the war progress, none killed yet.
            Assert.Equal(2, warProgress.Split("pfFlag(Clone)").Length - 1);
            // The blue bar starts empty, with none of those enemies killed.
            Assert.Contains("blueProgress: fillAmount=0\n", warProgress);
            // Both sections' combats were won.
            Assert.Equal(new[] { true, true }, results);
            Assert.True(fallen > 0);
            Assert.DoesNotContain("Exception", console);
            // The last flag moved play to level index 1, section 0.
            Assert.Equal(1, Model<IPlayerModel>().currentLevelIndex);
            Assert.Equal(0, Level.currentSectionIndex);
            // All five enemies stand again for the new level.
            Assert.Equal(5, Enemies().Count(e => !e.isDead));
            var chargeArea = Object.FindObjectsOfType<BaseHqBuildingMono>().Single(b => b.hqBuildingVo.id == "HQ_ChargeArea_1");
            // The charge area is back at z 6, its start, rather than at the moved 66.
            Assert.Equal(6f, chargeArea.transform.position.z, 3);
            // The new level is still loaded from the Level_1 scene.
            Assert.Contains("scenes: Game [GameContext], UI [UIContext], Level [LevelContext], Level_1", GameRun.Run("screen"));
        }

        [Fact]
        public void ThePlayerShotDownRevivesWithFullHealthAndIsNoEnemyKill()
        {
            GameRun.Boot();
            var died = new List<UnitVo>();
            var revivedHealth = new List<int>();
            // Both listeners go on before any frame, so the death and the revive are both caught.
            Model<GameplaySignals>().OnPlayerDied.AddListener(died.Add);
            Model<GameplaySignals>().OnPlayerRevived.AddListener(vo => revivedHealth.Add(vo.reference.currentHealthPoints));

            var printed = GameRun.Printed(() =>
            {
                // The player walks forward without charging and waits there, within the enemies'
                // fire.
                Walk(0, 1, 150);
                GameRun.Run("step 300");
            });
            var player = Object.FindObjectOfType<PlayerSoldier>();
            Assert.Single(died);
            Assert.Same(player.unitVo, died[0]);
            // His death counts as no enemy kill.
            Assert.Equal(0, Level.killedEnemyUnitCount);

            printed += GameRun.Printed(() => GameRun.Run("step 200"));
            // Nor is his death outside combat a non-combat enemy death.
            Assert.DoesNotContain("enemy_dead_non_combat", printed);

            // Only the first revive is checked, since he may be shot again afterwards; it restores
            // full health.
            Assert.Equal(new[] { player.maxHealthPoint }, revivedHealth.Take(1));
            // A Unity object is true while it has not been destroyed, so the player object
            // survived the death.
            Assert.True(player);
            // He is revived between z 12 and 13.
            Assert.InRange(player.transform.position.z, 12f, 13f);
        }

        [Fact]
        public void ALifeSaverFromTheMedicTentRevivesTheFallenSoldiers()
        {
            GameRun.Boot();
            // 300 frames let the stack fill before the charge.
            GameRun.Run("step 300");
            // The level's medic tent starts unlocked, so its life saver is there from the start.
            var lifeSaver = Object.FindObjectOfType<LifeSaverUnit>();
            // The life saver waits at (6, 0, -10), where the tent's building is.
            Assert.Equal(new Vector3(6f, 0f, -10f), lifeSaver.transform.position);

            var fallen = new HashSet<UnitVo>();
            Model<GameplaySignals>().OnUnitDied.AddListener(vo =>
            {
                // Only units of the player's faction are collected, each once, since the set drops
                // duplicates.
                if (vo.faction == Faction.Player) fallen.Add(vo);
            });
            Walk(0, 1, 60);
            GameRun.Run("click ChargeButton");
            // The front bearer faces the way it walks, out to each fallen soldier and back to the tent.
            var front = lifeSaver.GetComponentsInChildren<Animator>().Single(a => a.name == "unitFront").transform;
            var facedAway = 0;
            for (var frame = 0; frame < 900; frame++)
            {
                var from = front.position;
                GameRun.Run("step 1");
                var step = front.position - from;
                // A frame counts as facing away only when the bearer moved more than 0.05 and its
                // forward is more than 5 degrees off the horizontal step; frames of standing still
                // or tiny moves are skipped.
                if (step.magnitude > 0.05f && Vector3.Angle(front.forward, new Vector3(step.x, 0f, step.z)) > 5f) facedAway++;
            }

            Assert.Equal(0, facedAway);
            Assert.NotEmpty(fallen);
            // Every fallen soldier is alive again after the 900 frames.
            Assert.All(fallen, vo => Assert.False(vo.unitStatsVo.isDead));
            // The revived soldiers' nav agents are enabled again, so they can move.
            Assert.All(fallen, vo => Assert.True(((CombatUnit)vo.reference).agent.enabled));
            // The life saver has finished and holds no task.
            Assert.False(lifeSaver.isAssignedToTheTask);
        }

        [Fact]
        public void AChargeRetriedAfterALostCombatFightsOnlyItsOwnSection()
        {
            var results = Charge(1);
            GameRun.Run("step 600");
            // The lost combat still killed some enemies.
            Assert.True(Level.killedEnemyUnitCount > 0);

            // The same button runs the second try in the same section.
            GameRun.Run("click ChargeButton", "step 600");

            // The lost charge, then the retried one, won.
            Assert.Equal(new[] { false, true }, results);
            Assert.True(Level.allEnemyUnitsAreDead);
            Assert.Equal(2, Enemies().Count(e => !e.isDead));
            // The two living enemies both stand at z 50: the retry fought the first section only.
            Assert.All(Enemies().Where(e => !e.isDead), e => Assert.Equal(50f, e.transform.position.z, 3));
        }

        [Fact]
        public void TheMortarFiresWhileTheSoldiersAttackAndStopsWithTheCombat()
        {
            var attacking = "";
            var afterCombat = "";
            // Charging is wrapped so the boot's output stays out of the captured text.
            GameRun.Printed(() => Charge(1));
            // The first 110 frames of combat, while the soldiers attack.
            attacking = GameRun.Printed(() => GameRun.Run("step 110"));
            // 300 frames are skipped so the combat is over before the next capture.
            GameRun.Run("step 300");
            afterCombat = GameRun.Printed(() => GameRun.Run("step 150"));

            // The shell is aimed at z 20.67, inside the first section's cluster.
            Assert.Contains("HQ_Mortart_1 fires a shell at (0.00, 0.00, 20.67)", attacking);
            // 150 frames after the combat the mortar fires no more.
            Assert.DoesNotContain("fires a shell", afterCombat);
        }

        [Fact]
        public void TheWoundedLieInTheMedicTentUntilThePlayerFetchesThemForTheStack()
        {
            Charge(300);
            GameRun.Run("step 600");
            // Soldiers marked injured after the won combat.
            var wounded = Model<IRuntimeUnitModel>().AllUnits.Where(vo => vo.markedAsInjured).ToList();
            Assert.NotEmpty(wounded);
            Walk(0, 1, 250);
            GameRun.Run("step 60");

            var tent = Object.FindObjectOfType<MedicTentHqBuildingMono>();
            // The tent stands at z 20, 30 ahead of where the life saver started at -10, the 30 the
            // HQ moves when the flag is taken. The text counts the wounded out of 5.
            Assert.Contains($"HQ_MedicTent_1 (level 0) at (6.00, 0.00, 20.00) woundedSoldiersText={wounded.Count}/5", GameRun.Run("screen"));
            // The wounded lie at z 18, 2 short of the tent.
            Assert.All(wounded, vo => Assert.Equal(18f, vo.reference.transform.position.z, 3));
            // Each wounded soldier belongs to the tent's stack while he lies there.
            Assert.All(wounded, vo => Assert.Equal(tent.hqBuildingVo.id, vo.stackId));

            // A roughly unit-length step back and to the right, for 100 frames, brings the player
            // to the tent.
            Walk(0.72f, -0.69f, 100);

            Assert.Contains("woundedSoldiersText=0/5", GameRun.Run("screen"));
            Assert.All(wounded, vo => Assert.False(vo.markedAsInjured));
            // Fetched soldiers leave the injured state and go back to the soldier stack.
            Assert.All(wounded, vo => Assert.Equal("HQ_SoliderStack_1", vo.stackId));
        }

        [Fact]
        public void ThePlayerRevivedOnceForHisDeathShowsAFullHealthBar()
        {
            GameRun.Boot();
            var died = 0;
            var barAtRevive = new List<float>();
            Model<GameplaySignals>().OnPlayerDied.AddListener(_ => died++);
            // The bar's fill is read at the moment of the revive, not after later frames.
            Model<GameplaySignals>().OnPlayerRevived.AddListener(_ => barAtRevive.Add(Object.FindObjectOfType<Runtime.Views.Screens.PlayerHealthBarScreensView>()
                .GetComponentsInChildren<UnityEngine.UI.Image>().Single(i => i.name == "fillImage").fillAmount));

            Walk(0, 1, 150);
            // 150 frames walking and 250 more under fire give one death and one revive.
            GameRun.Run("step 250");

            Assert.Equal(1, died);
            // Exactly one revive, with the bar full.
            Assert.Equal(new[] { 1f }, barAtRevive);
        }
    }
}
