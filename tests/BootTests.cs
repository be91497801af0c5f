/*
 * Boots the game, runs 300 frames and checks the start of a level from the screen dump and the
 * scene's objects: the loaded scenes, the fourteen HQ buildings by id, one player soldier on team
 * 0 and five team 1 enemies, the first of them at z 20, the HUD screens, and no rate-us screen.
 */
using System.Linq;
using Runtime.Context;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Views.Screens;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void StartLoadsTheUiAndLevelScenesAndStartsTheLevelFromItsConfig()
        {
            GameRun.Boot();
            var screen = GameRun.Run("step 300", "screen");

            Assert.Contains("scenes: Game [GameContext], UI [UIContext], Level [LevelContext], Level_1", screen);
            Assert.NotNull(Object.FindObjectOfType<LevelContextRoot>());
            Assert.NotNull(Object.FindObjectOfType<UIContextRoot>());
            // The ids are sorted before comparing, so the order FindObjectsOfType returns them in
            // does not matter.
            var buildings = Object.FindObjectsOfType<BaseHqBuildingMono>().Select(b => b.hqBuildingVo.id).OrderBy(id => id);
            Assert.Equal(new[] { "HQ_Airport_1", "HQ_AmmoProducer_1", "HQ_ChargeArea_1", "HQ_Dispanser_1", "HQ_MedicTent_1", "HQ_Mortart_1",
                "HQ_MountBuilding_1", "HQ_NukeBuilding_1", "HQ_RankArea_1", "HQ_SoliderStack_1", "HQ_StorageBox_1", "HQ_Tank_Stack_1",
                "HQ_TankHangar_1", "HQ_Tent_1" }, buildings);
            var units = Object.FindObjectsOfType<BaseUnitMono>();
            // Exactly one unit must be both a PlayerSoldier and on team 0; other team 0 units may
            // exist.
            Assert.Single(units, u => u is PlayerSoldier && u.unitVo.team == 0);
            Assert.Equal(5, units.Count(u => u.unitVo.team == 1));
            var enemy = units.First(u => u.unitVo.team == 1);
            // Only the first team 1 unit found is checked, to 3 decimal places.
            Assert.Equal(20f, enemy.transform.position.z, 3);
            foreach (var hud in new[] { "Joystick", "PlayerCurrency", "RankUpgradeProgress", "WarProgress", "SpecialItemProgress" })
                Assert.Contains("screen " + hud + "\n", screen.Replace("\r", ""));
            Assert.Null(Object.FindObjectOfType<RateUsScreensView>());
        }
    }
}
