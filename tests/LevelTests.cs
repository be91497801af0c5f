using System.Linq;
using Runtime.Entity.Units;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The level's own progress from one level to the next, played on the host's keyboard.
    /// </summary>
    public class LevelTests
    {
        private static T Model<T>() => GameRun.Get<T>();

        /// <summary>Charges from the start of a section's HQ and wins its combat.</summary>
        private static void ChargeAndWin() => GameRun.Run("axis 0 1", "step 60", "axis 0 0", "step 1", "click ChargeButton", "step 900");

        /// <summary>Walks from the charge area to the section's flag and captures it.</summary>
        private static void CaptureTheFlag() => GameRun.Run("axis 0 1", "step 240", "axis 0 0", "step 60");

        [Fact]
        public void TheNextLevelStartsFromItsOwnProgressNotFromTheLastSaveOfTheLevelBefore()
        {
            // The first section won, its tags left on the ground, and a restart on that save.
            var dataPath = GameRun.Boot();
            GameRun.Run("step 300");
            ChargeAndWin();
            Example.Host.Quit();
            GameRun.Boot(dataPath);
            GameRun.Run("step 60", "axis 0 1", "step 315", "axis 0 0", "step 60");
            GameRun.Run("axis 0 1", "step 60", "axis 0 0");
            ChargeAndWin();
            CaptureTheFlag();
            GameRun.Run("step 60");
            Assert.Equal(1, Model<IPlayerModel>().currentLevelIndex);

            var level = Model<IRuntimeLevelDataModel>();
            Assert.Equal(0, level.runtimeLevelDataVo.killedEnemyUnitCount);
            Assert.False(level.runtimeLevelDataVo.allEnemyUnitsAreDead);
            Assert.Empty(level.groundedDogTags.groundedDogTags);
            // The first section's three enemies stand again, with the second's two.
            Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<BaseUnitMono>().Count(u => u.unitVo.team == 1 && !u.isDead));
        }
    }
}
