/*
 * Drives a booted game through GameRun's scripted console commands and checks the result through
 * the models that GameRun.Get resolves. The commands used are "axis" for the joystick, "step" to
 * advance frames, "click" and "press" for screen buttons, "screen" to dump visible views and
 * "quit". Every test calls Boot or GameRun.Boot first, because the models, the player and the
 * scene objects exist only in a running game. The walking helpers replay fixed joystick routes
 * from the player's start point, so each assumes the player has not moved since boot. Currency,
 * building levels and bomb counts are set directly on the models to reach a case without playing
 * up to it.
 */
using System.Linq;
using Cinemachine;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Mounts;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Model.TutorialModel;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Views.Screens;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Mounts, the airport's plane, the nuke, the rewarded air support and nuke, and the tutorials and hints on them.
    /// </summary>
    public class MountsTests
    {
        /// <summary>
        /// Resolves a model from the running game through GameRun.Get, so it is only usable after a
        /// boot.
        /// </summary>
        private static T Model<T>() => GameRun.Get<T>();

        /// <summary>
        /// Casts the runtime player's reference to PlayerSoldier; the cast throws if the player is
        /// any other type.
        /// </summary>
        private static PlayerSoldier Player => (PlayerSoldier)Model<IRuntimeUnitModel>().GetPlayer().reference;

        /// <summary>
        /// Grey dog tags are the currency mounts and upgrades are paid with, so tests compare this
        /// balance against prices.
        /// </summary>
        private static int Tags => Model<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY);

        /// <summary>
        /// A fresh run is stepped 300 frames so the scene settles before tags are granted. Zero
        /// skips AddCurrency entirely. With the level-1 horse costing 10, Boot(15) leaves 5 after
        /// the purchase.
        /// </summary>
        private static void Boot(int tags)
        {
            GameRun.Boot();
            GameRun.Run("step 300");
            if (tags > 0) Model<IPlayerModel>().PlayerCurrency.AddCurrency(CurrencyType.DOG_TAG_GREY, tags, CurrencySource.DROP_BOX);
        }

        /// <summary>Walks the player from the start into the mount building's purchase zone.</summary>
        internal static void WalkToMountBuilding() => GameRun.Run("axis 0 -1", "step 12", "axis -1 0", "step 36", "axis -0.2 -1", "step 180", "axis 0 0", "step 10");

        /// <summary>The living enemies of the first section (the second section's stand out of the blast, at z 50).</summary>
        private static int EnemiesAlive => Object.FindObjectsOfType<BaseUnitMono>().Count(u => u.unitVo.faction == Faction.Enemy && !u.isDead && u.transform.position.z < 40f);

        /// <summary>
        /// Buying the horse spends 10 of 15 tags, which is why 5 are expected afterwards.
        /// </summary>
        [Fact]
        public void BuyingAMountAtTheMountBuildingPutsThePlayerOnItAndTheJoystickRidesIt()
        {
            Boot(15);
            WalkToMountBuilding();

            var horse = Assert.IsType<HorseMount>(Player.currentMount);
            Assert.Same(Player, horse.riderSoldier);
            Assert.Equal(MountType.HORSE, Model<IPlayerModel>().currentMount);
            Assert.True(((MountBuildingVo)Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.MOUNT_BUILDING)).isMountPresent);
            Assert.Equal(5, Tags);
            var start = horse.transform.position;
            GameRun.Run("axis 1 0", "step 60");
            Assert.True(horse.transform.position.x > start.x + 3f);
            // Compared to three decimal places: the rider's x tracks the horse as it moves, so the
            // rider goes along with the mount.
            Assert.Equal(horse.transform.position.x, Player.transform.position.x, 3);
            // Staying with a mount present buys nothing more.
            Assert.Equal(5, Tags);
            // Single also proves that staying in the zone spawned no second mount.
            Assert.Single(Model<IRuntimeUnitModel>().AllUnits, u => u.unitType == UnitType.MOUNT);
        }

        [Fact]
        public void AMountIsBoughtOnlyOnceThePlayerInTheZoneCanPayItsPrice()
        {
            // Nine tags is one short of the level-1 price of 10, so walking in buys nothing.
            Boot(9);
            WalkToMountBuilding();
            Assert.Null(Player.currentMount);
            Assert.Equal(9, Tags);

            // Granting the missing tag while the player is still inside the zone is enough; two
            // frames later the purchase happens without leaving and re-entering.
            Model<IPlayerModel>().PlayerCurrency.AddCurrency(CurrencyType.DOG_TAG_GREY, 1, CurrencySource.DROP_BOX);
            GameRun.Run("step 2");
            Assert.IsType<HorseMount>(Player.currentMount);
            Assert.Equal(0, Tags);
        }

        [Fact]
        public void TheMountBuildingsLevelPicksTheMountAndTheRiderSteersItsVehicle()
        {
            Boot(10);
            // The level is written straight into the stats, so no upgrade is paid for. The jeep
            // then costs all 10 tags.
            Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.MOUNT_BUILDING).buildingStatsVo.buildingLevel = 2;
            WalkToMountBuilding();

            var jeep = Assert.IsType<JeepMount>(Player.currentMount);
            Assert.Equal(MountType.JEEP, Model<IPlayerModel>().currentMount);
            // After three frames of pushing north, the velocity must equal exactly (0, 0, speed),
            // with no sideways or vertical part.
            GameRun.Run("axis 0 1", "step 3");
            Assert.Equal(new Vector3(0f, 0f, jeep.speed), jeep.GetComponent<Rigidbody>().velocity);
        }

        /// <summary>
        /// Reads the mount building's value object, including isMountPresent, which controls
        /// whether the zone sells again.
        /// </summary>
        private static MountBuildingVo MountBuilding => (MountBuildingVo)Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.MOUNT_BUILDING);

        [Fact]
        public void TheMountBarFollowsTheHorseWhoseDeathSetsTheRiderOnFootAndFreesTheBuildingToSellAgain()
        {
            Boot(10);
            WalkToMountBuilding();
            var horse = Assert.IsType<HorseMount>(Player.currentMount);
            // The bar shows remaining health over maximum: 40 damage leaves 0.6. The next 60
            // damage brings the total to 100, which kills the horse.
            horse.TakeDamage(40);
            Assert.Contains("mountFillImage: fillAmount=0.6", GameRun.Run("screen"));

            horse.TakeDamage(60);
            Assert.Null(Player.currentMount);
            // A null parent shows the rider was detached from the horse and not just marked as
            // unmounted.
            Assert.Null(Player.transform.parent);
            Assert.False(horse.gameObject.activeSelf);
            Assert.DoesNotContain(Model<IRuntimeUnitModel>().AllUnits, u => u.unitType == UnitType.MOUNT);
            Assert.False(MountBuilding.isMountPresent);
            // The plane's commands on the same signal leave a horse's rider alone.
            Assert.NotEqual(PlayerState.Landing, Model<IRuntimeUnitModel>().PlayerState);
        }

        [Fact]
        public void AfterARestartTheBoughtHorseIsGoneAndTheBuildingSellsAgain()
        {
            // The returned data path is kept so the second boot loads the same saved data.
            var dataPath = GameRun.Boot();
            GameRun.Run("step 300");
            Model<IPlayerModel>().PlayerCurrency.AddCurrency(CurrencyType.DOG_TAG_GREY, 20, CurrencySource.DROP_BOX);
            WalkToMountBuilding();
            Assert.IsType<HorseMount>(Player.currentMount);

            // The run quits and its host shuts down before booting again on the same data path, so
            // the restart starts from saved state.
            GameRun.Run("quit");
            Example.Host.Quit();
            GameRun.Boot(dataPath);
            GameRun.Run("step 300");
            // The saved state does not bring the horse back, even though the purchase was saved.
            Assert.DoesNotContain(Model<IRuntimeUnitModel>().AllUnits, u => u.unitType == UnitType.MOUNT);
            WalkToMountBuilding();
            Assert.IsType<HorseMount>(Player.currentMount);
            // 20 tags pay for two horses of 10 each, one before and one after the restart, leaving
            // 0.
            Assert.Equal(0, Tags);
        }

        [Fact]
        public void TheMountBuildingsUpgradeSlotRaisesItToTheJeepWhichIsBoughtOnceThePlayerCanPay()
        {
            Boot(25);
            // This route reaches the mount building's upgrade slot. Paying 20 of the 25 tags
            // raises the building to level 2, leaving 5.
            GameRun.Run("axis -1 0", "step 36", "axis 0 -1", "step 228", "axis -1 0", "step 96", "axis 0 1", "step 36", "axis 0 0", "step 20");
            Assert.Equal(2, MountBuilding.buildingStatsVo.buildingLevel);
            Assert.Equal(5, Tags);

            // Stepping east into the mount zone with 5 tags buys no jeep.
            GameRun.Run("axis 1 0", "step 60", "axis 0 0", "step 10");
            Assert.Null(Player.currentMount);
            // Five more tags make the 10 the jeep costs; it is bought within two frames and the
            // balance drops to 0.
            Model<IPlayerModel>().PlayerCurrency.AddCurrency(CurrencyType.DOG_TAG_GREY, 5, CurrencySource.DROP_BOX);
            GameRun.Run("step 2");
            Assert.IsType<JeepMount>(Player.currentMount);
            Assert.Equal(0, Tags);
        }

        [Fact]
        public void TheReadyPlaneButtonBoardsThePlayerOnAPlaneAtTheAirport()
        {
            // The plane needs no tags, so the run boots with none.
            Boot(0);
            var output = GameRun.Run("click ReadyPlaneButton", "step 2", "screen");

            var plane = Assert.IsType<PlaneMount>(Player.currentMount);
            var airport = Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.AIRPORT_BUILDING);
            // The new plane must stand within one unit of the airport building's position.
            Assert.InRange(Vector3.Distance(airport.gameObjectRef.transform.position, plane.transform.position), 0f, 1f);
            Assert.Same(plane.transform, Player.transform.parent);
            // Priority 10 marks the live virtual camera here, as the LiveCamera helper below also
            // assumes.
            Assert.Equal(10, Object.FindObjectsOfType<CinemachineVirtualCamera>().Single(c => c.name == "PLANE_CAMERA").Priority);
            // Carriage returns are stripped so the two-line match works whatever line endings the
            // screen dump uses.
            Assert.Contains("screen PlaneBomb\n  bombeCount: text=3", output.Replace("\r", ""));
            // The airport opens at level 1 and its tutorial ends once the player is in a plane.
            Assert.Equal(1, airport.buildingStatsVo.buildingLevel);
            Assert.True(Model<ITutorialModel>().HasTutorialCompletedForLevel(TutorialType.USE_AIRPORT, 0));

            // A second click while already mounted must not take another plane from the pool.
            GameRun.Run("click ReadyPlaneButton", "step 2");
            Assert.Single(Model<IRuntimeUnitModel>().AllUnits, u => u.poolKey == PoolKey.Mount_Plane_1);
        }

        [Fact]
        public void TheSpecialItemScreensReadyButtonsGrowBackToFullSizeOnceTheStrikesAreReady()
        {
            Boot(0);
            // 400 more frames after boot give the screen time to scale both buttons back up.
            GameRun.Run("step 400");
            // The screen shrank them when it woke; they grow back one after another.
            var screen = Object.FindObjectsOfType<SpecialItemProgressScreensView>().Single();
            Assert.Equal(Vector3.one, screen.ReadyPlaneButton.transform.localScale);
            Assert.Equal(Vector3.one, screen.ReadyNukeButton.transform.localScale);
        }

        /// <summary>
        /// The airport's value object holds the loaded bombs and the destroyed flag that the plane
        /// tests read and set.
        /// </summary>
        private static AirportHqBuildingVo Airport => (AirportHqBuildingVo)Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.AIRPORT_BUILDING);

        /// <summary>Walks the player from the start south into the airport's plane zone.</summary>
        private static string WalkToAirport() => GameRun.Run("axis 0 -1", "step 170", "axis 0 0", "step 2", "screen");

        /// <summary>
        /// Single throws unless exactly one parented camera has priority 10, so it also checks that
        /// only one camera is live.
        /// </summary>
        private static string LiveCamera => Object.FindObjectsOfType<CinemachineVirtualCamera>().Single(c => c.Priority == 10 && c.transform.parent).name;

        [Fact]
        public void WalkingIntoTheAirportZoneBoardsTheReadyPlaneAndTheJoystickFliesItWithItsRider()
        {
            Boot(0);
            var output = WalkToAirport();

            var plane = Assert.IsType<PlaneMount>(Player.currentMount);
            Assert.Equal("PLANE_CAMERA", LiveCamera);
            // The plane takes the airport's three loaded bombs.
            Assert.Contains("screen PlaneBomb\n  bombeCount: text=3", output.Replace("\r", ""));
            // The bombs move to the plane rather than being copied, so the airport shows 0.
            Assert.Equal(0, Airport.bombCount);
            var start = plane.transform.position;
            // The rider's offset from the plane is recorded so the later assert can prove it stays
            // fixed in flight.
            var offset = Player.transform.position - start;
            GameRun.Run("axis 1 0", "step 30", "axis 0 0", "step 1");
            // Thirty frames flying east must cover between 3 and 6 units.
            Assert.InRange(plane.transform.position.x - start.x, 3f, 6f);
            Assert.Equal(offset, Player.transform.position - plane.transform.position);
            // Physics moves the flying plane on every step, at its speed, not on every other one.
            GameRun.Run("axis 1 0", "step 10");
            // Each of five single frames is checked, so a frame where physics skips the plane
            // would fail.
            for (var i = 0; i < 5; i++)
            {
                GameRun.Run("step 1");
                Assert.Equal(plane.speed, plane.planeController.velocity.x, 3);
            }
        }

        [Fact]
        public void ThePlaneDropsABombOnTheEnemyUnderItAndTheBombCountFalls()
        {
            Boot(0);
            WalkToAirport();
            var plane = (PlaneMount)Player.currentMount;

            // Flying north over the enemy at (0, 22).
            var output = GameRun.Run("axis 0 1", "step 240", "axis 0 0", "step 30", "screen");
            // One of the three bombs was dropped over the enemy at (0, 22).
            Assert.Equal(2, plane.bombCount);
            Assert.Contains("screen PlaneBomb\n  bombeCount: text=2", output.Replace("\r", ""));
            // The enemy under it died; the two beside it, at x -2 and 2, stand.
            var standing = Object.FindObjectsOfType<BaseUnitMono>().Where(u => u.unitVo.faction == Faction.Enemy && !u.isDead && u.transform.position.z < 40f);
            Assert.Equal(new[] { -2f, 2f }, standing.Select(u => u.transform.position.x).OrderBy(x => x));
        }

        [Fact]
        public void WithItsBombsSpentThePlaneBringsThePlayerBackToBaseAndTheAirportRepairsIt()
        {
            Boot(0);
            // Emptying the airport before boarding makes the plane spent on arrival, so it returns
            // the player at once.
            Airport.bombCount = 0;
            var output = WalkToAirport();

            Assert.Null(Player.currentMount);
            // The origin is the base position the spent plane brings the player back to.
            Assert.Equal(Vector3.zero, Player.transform.position);
            Assert.Equal("PLAYER_CAMERA", LiveCamera);
            Assert.DoesNotContain("screen PlaneBomb", output);
            Assert.DoesNotContain(Model<IRuntimeUnitModel>().AllUnits, u => u.poolKey == PoolKey.Mount_Plane_1);
            // The repair countdown starts at 30 seconds as soon as the plane returns.
            Assert.Contains("planeRemainingTimer: text=30s", output);
            // Not ready, the plane stays at the airport; the repair time counts down while the bombs load.
            output = WalkToAirport();
            Assert.Null(Player.currentMount);
            Assert.Contains("planeRemainingTimer: text=28s", output);
            // About 150 frames later the airport has loaded one bomb back.
            GameRun.Run("step 150");
            Assert.Equal(1, Airport.bombCount);
        }

        [Fact]
        public void ThePlaneShotDownLeavesItsRiderOnFootAtBaseByParachute()
        {
            Boot(0);
            WalkToAirport();
            var plane = (PlaneMount)Player.currentMount;

            // 1000 damage is far more than the plane can take, so it goes down at once.
            plane.TakeDamage(1000);
            // Half way down, the rider is still on his way from where the plane fell.
            GameRun.Run("step 60");
            // After 60 frames the parachuting rider is south of the base, between z -12 and -1,
            // still moving toward the origin.
            Assert.InRange(Player.transform.position.z, -12f, -1f);
            GameRun.Run("step 90");
            Assert.Null(Player.currentMount);
            Assert.Equal(Vector3.zero, Player.transform.position);
            Assert.False(plane.Parachute.gameObject.activeSelf);
            Assert.DoesNotContain(Model<IRuntimeUnitModel>().AllUnits, u => u.poolKey == PoolKey.Mount_Plane_1);
            Assert.True(Airport.isPlaneDestroyed);
            // Twelve frames of walking east move the player about one unit, which shows the
            // on-foot controls work again.
            GameRun.Run("axis 1 0", "step 12", "axis 0 0");
            Assert.InRange(Player.transform.position.x, 0.9f, 1.1f);
        }

        [Fact]
        public void ARiderKilledInThePlaneIsLetOffAndComesDownAtBaseWithoutFailingTheLevel()
        {
            Boot(0);
            // Boarding by button puts the plane at the airport without walking.
            GameRun.Run("click ReadyPlaneButton", "step 2");
            var failed = 0;
            // Counts LevelFail raises; the test needs it to stay 0 when the rider dies in the
            // plane.
            Model<LevelSignals>().LevelFail.AddListener(() => failed++);

            Player.TakeDamage(1000);
            GameRun.Run("step 150");
            Assert.Null(Player.currentMount);
            // The search includes inactive parents, so a disabled plane still holding the player
            // would also fail.
            Assert.Null(Player.GetComponentInParent<PlaneMount>(true));
            Assert.Equal(Vector3.zero, Player.transform.position);
            Assert.True(Airport.isPlaneDestroyed);
            Assert.Equal(0, failed);
        }

        [Fact]
        public void APlaneShotDownAfterItsRiderWasKilledFallsWithoutHimAndTheAirportRepairsIt()
        {
            Boot(0);
            WalkToAirport();
            var plane = (PlaneMount)Player.currentMount;
            // A short flight north moves the plane away from the airport before the blast.
            GameRun.Run("axis 0 1", "step 60", "axis 0 0", "step 1");

            // The blast that kills the rider downs the plane too, which has no rider left to let off.
            Player.TakeDamage(1000);
            // The rider is killed first, so when the plane dies there is nobody left on it to
            // parachute.
            plane.TakeDamage(1000);
            GameRun.Run("step 150");
            Assert.True(plane.isDead);
            Assert.Null(Player.currentMount);
            Assert.Equal(Vector3.zero, Player.transform.position);
            Assert.DoesNotContain(Model<IRuntimeUnitModel>().AllUnits, u => u.poolKey == PoolKey.Mount_Plane_1);
            Assert.True(Airport.isPlaneDestroyed);
        }

        [Fact]
        public void TheRewardedRepairMakesTheSpentPlaneReadyAtOnce()
        {
            Boot(0);
            // With no bombs loaded, clicking the ready button marks the plane destroyed.
            Airport.bombCount = 0;
            GameRun.Run("click ReadyPlaneButton", "step 2");
            Assert.True(Airport.isPlaneDestroyed);

            // BuyPlaneButton is the rewarded repair: it clears the destroyed flag and reloads all
            // three bombs within five frames.
            var output = GameRun.Run("click BuyPlaneButton", "step 5", "screen");
            Assert.False(Airport.isPlaneDestroyed);
            Assert.Equal(3, Airport.bombCount);
            Assert.Contains("planeRemainingTimer: text=0", output);
            GameRun.Run("click ReadyPlaneButton", "step 2");
            Assert.IsType<PlaneMount>(Player.currentMount);
        }

        [Fact]
        public void AnAirSupportHelicopterCalledAgainAfterOneWasShotDownFliesToTheEnemiesAndBlowsUpWhereItFalls()
        {
            Boot(0);
            // Pressing SpawnAirSupport and stepping one frame spawns exactly one helicopter.
            GameRun.Run("press SpawnAirSupport", "step 1");
            var helicopter = Object.FindObjectsOfType<HelicopterUnit>().Single();
            // The death particle is taken once; because the helicopter is reused from the pool,
            // the same particle is checked after the second death.
            var deathParticle = helicopter.GetComponentsInChildren<ParticleSystem>(true).Single(p => p.name == "deathParticle");
            // A helicopter of one health point blinks once before it blows up.
            helicopter.unitVo.unitStatsVo.maxHealth = 1;
            helicopter.TakeDamage(1000);
            // 300 frames cover the fall and the explosion of the first helicopter.
            GameRun.Run("step 300");
            var firstDeath = deathParticle.transform.position;

            // The next one, called from 5 to the east, is the same helicopter back from the pool.
            GameRun.Run("axis 1 0", "step 60", "axis 0 0", "press SpawnAirSupport", "step 30");
            Assert.Same(helicopter, Object.FindObjectsOfType<HelicopterUnit>().Single(h => h.gameObject.activeSelf));
            // It flies off from over the player to the nearest enemies, 20 or more ahead.
            Assert.True(helicopter.transform.position.z > 15f);
            helicopter.unitVo.unitStatsVo.maxHealth = 1;
            helicopter.TakeDamage(1000);
            GameRun.Run("step 30");
            // The particle moved, so the explosion is placed where this helicopter fell rather
            // than left at the first spot.
            Assert.NotEqual(firstDeath, deathParticle.transform.position);
            Assert.InRange(Vector3.Distance(helicopter.transform.position, deathParticle.transform.position), 0f, 0.5f);
        }

        [Fact]
        public void EnteringTheNukeZoneFiresTheNukeAtTheLargestEnemyClusterThenWaitsForItsTimerOrTheRewardedRearm()
        {
            Boot(0);
            var fired = 0;
            // Counts OnNukeFired so the test can show which visits fire the nuke and which do not.
            Model<GameplaySignals>().OnNukeFired.AddListener(() => fired++);
            // The route mirrors WalkToMountBuilding with the sideways legs turned east, ending in
            // the nuke zone.
            GameRun.Run("axis 0 -1", "step 12", "axis 1 0", "step 36", "axis 0.2 -1", "step 180", "axis 0 0", "step 60");
            Assert.Equal(1, fired);
            // Right after firing, three enemies still stand and the nuke's tutorial is not yet
            // complete.
            Assert.Equal(3, EnemiesAlive);
            Assert.False(Model<ITutorialModel>().HasTutorialCompletedForLevel(TutorialType.USE_NUKE, 0));

            // After 300 more frames the first section is cleared and the tutorial counts as done,
            // still from a single firing.
            GameRun.Run("step 300");
            Assert.Equal(0, EnemiesAlive);
            Assert.Equal(1, fired);
            Assert.True(Model<ITutorialModel>().HasTutorialCompletedForLevel(TutorialType.USE_NUKE, 0));

            // While the level-1 timer (60 s) runs, neither coming back nor the ready button fires, and the screen shows the time left.
            var outAndBack = new[] { "axis -1 0", "step 30", "axis 1 0", "step 30", "axis 0 0", "step 2" };
            var screen = GameRun.Run(outAndBack.Concat(new[] { "click ReadyNukeButton", "step 1", "screen" }).ToArray());
            Assert.Equal(1, fired);
            // The pattern accepts 50 to 59 seconds left of the 60-second level-1 timer.
            Assert.Matches(@"nukeRemainingTimer: text=5[0-9]s", screen);

            // The rewarded rearm makes it ready without firing; the next visit fires at the next cluster.
            GameRun.Run("click BuyNukeButton", "step 2");
            Assert.Equal(1, fired);
            GameRun.Run(outAndBack);
            Assert.Equal(2, fired);
            // Firing again restarts the timer, so between 59 and 60 seconds remain.
            Assert.InRange(((NukeBuildingVo)Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.NUKE_BUILDING)).remainingTimeToNextFire, 59f, 60f);
        }
    }
}
