using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Boots the game the way the host does, with its saved data in a folder of its own.
    /// </summary>
    public static class GameRun
    {
        public static string Boot(string dataPath = null)
        {
            dataPath ??= Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
            Host.Boot();
            return dataPath;
        }

        public static string Run(params string[] commands)
        {
            var output = new StringWriter();
            foreach (var command in commands) Host.Execute(command, output);
            return output.ToString();
        }
    }
}
