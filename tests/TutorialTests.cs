/*
 * Drives a booted game through console-style commands (frame steps, axis input, screen dumps,
 * quit) and checks the tutorial location indicator from the scene, reading its private target by
 * reflection. Each test boots a run, moves the player with axis commands, then asserts the
 * indicator's target and message and that it closes. The first test reboots on the data path
 * returned by Boot, so a finished tutorial must stay finished across a restart.
 */
using Runtime.Entity.Interaction;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Player;
using Runtime.Views.Screens;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The first level's tutorials, played on the host's keyboard: each points the location indicator at where the
    /// player goes next, with its message, until he has done it, and does not come back once done.
    /// </summary>
    public class TutorialTests
    {
        /// <summary>
        /// Resolves a running model through GameRun.Get, for the headquarters, player and tutorial
        /// models.
        /// </summary>
        private static T Model<T>() => GameRun.Get<T>();

        /// <summary>
        /// FindObjectOfType yields null when no indicator view is in the scene, which the tests
        /// treat as the tutorial being closed.
        /// </summary>
        private static LocationIndicatorScreensView Indicator => Object.FindObjectOfType<LocationIndicatorScreensView>();

        /// <summary>Where the open location indicator points.</summary>
        private static Transform PointedAt() => (Transform)typeof(LocationIndicatorScreensView)
            .GetField("showPosTo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!.GetValue(Indicator);

        [Fact]
        public void TheFirstTentTutorialPointsAtTheTentsSlotUntilItIsPaidAndNotAgainAfterARestart()
        {
            // Kept so the same saved data can be loaded after the restart.
            var dataPath = GameRun.Boot();
            GameRun.Run("step 5");

            var tent = Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.TENT).gameObjectRef;
            Assert.Same(tent.GetComponentInChildren<UpgradeSlotInteractable>().transform, PointedAt());
            Assert.Contains("message: text=FirstTent", GameRun.Run("screen"));
            // The starting money from the dispenser, then the tent's slot.
            GameRun.Run("axis 0 -1", "step 72", "axis 0 0", "step 150", "axis -1 0", "step 72", "axis 0 1", "step 24", "axis 0 0", "step 30");
            Assert.Null(Indicator);

            // Both the game and the host quit before rebooting; the indicator staying absent
            // proves completion was saved.
            GameRun.Run("quit");
            Example.Host.Quit();
            GameRun.Boot(dataPath);
            GameRun.Run("step 5");
            Assert.Null(Indicator);
        }

        [Fact]
        public void TheCaptureFlagTutorialPointsAtTheSectionsFlagOnceItsCombatIsWonUntilTheFlagIsTaken()
        {
            GameRun.Boot();
            GameRun.Run("step 300");
            GameRun.ChargeAndWin();

            // The flag is matched by its z position, 26 to three decimal places, not by object
            // identity.
            Assert.Equal(26f, PointedAt().position.z, 3);
            Assert.Contains("message: text=CaptureFlag", GameRun.Run("screen"));
            GameRun.CaptureTheFlag();
            Assert.Null(Indicator);
            // Completion is recorded for level index 0, not only hidden.
            Assert.True(Model<Runtime.Model.TutorialModel.ITutorialModel>().HasTutorialCompletedForLevel(TutorialType.SHOW_FLAG, 0));
        }

        [Fact]
        public void TheRankAreaTutorialPointsAtTheRankAreaAfterTheLevelsEndUntilThePlayerRanksUp()
        {
            GameRun.Boot();
            // The starting money, then both sections won and their flags taken.
            GameRun.Run("step 5", "axis 0 -1", "step 72", "axis 0 0", "step 150", "axis 0 1", "step 84", "axis 0 0", "step 300");
            GameRun.ChargeAndWin();
            GameRun.CaptureTheFlag();
            GameRun.Run("axis 0 1", "step 60", "axis 0 0");
            GameRun.ChargeAndWin();
            GameRun.CaptureTheFlag();
            GameRun.Run("step 60");
            // Index 1 shows the first level has ended before the rank area is checked.
            Assert.Equal(1, Model<IPlayerModel>().currentLevelIndex);

            var rankArea = Model<IRuntimeHqModel>().GetBuildingByType(BuildingType.RANK_AREA).gameObjectRef;
            Assert.Same(rankArea.transform, PointedAt());
            Assert.Contains("message: text=RankArea", GameRun.Run("screen"));
            // Rank index 1 afterwards means exactly one rank-up happened.
            GameRun.Run("axis -1 0", "step 72", "axis 0 1", "step 24", "axis 0 0", "step 60");
            Assert.Equal(1, Model<IPlayerModel>().playerRankIndex);
            Assert.Null(Indicator);
        }
    }
}
