using System.Linq;
using Runtime.Context;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void HostBootsGameContextThroughItsRootAndRunsFrames()
        {
            GameRun.Boot();

            var root = Object.FindObjectOfType<GameContextRoot>();
            Assert.NotNull(root);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            Assert.NotNull(GameObject.Find("[UpdateProvider]"));

            Assert.Contains("frame 60", GameRun.Run("step 60"));
        }
    }
}
