using System;
using System.IO;
using System.Reflection;
using Example;
using MVC.Base.Runtime.Concrete.Context;
using Runtime.Context;
using strange.extensions.injector.impl;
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

        /// <summary>Charges from the start of a section's HQ and wins its combat.</summary>
        public static void ChargeAndWin() => Run("axis 0 1", "step 60", "axis 0 0", "step 1", "click ChargeButton", "step 900");

        /// <summary>Walks from the charge area to the section's flag and captures it.</summary>
        public static void CaptureTheFlag() => Run("axis 0 1", "step 240", "axis 0 0", "step 60");

        /// <summary>Runs the host commands and returns everything printed meanwhile.</summary>
        public static string Printed(params string[] commands) => Printed(() => Run(commands));

        public static string Printed(Action action)
        {
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }

            return writer.ToString();
        }

        /// <summary>What the running game context's own binder gives for the type: its models and signal groups.</summary>
        public static T Get<T>()
        {
            var context = typeof(GameContextRoot).GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic)!
                .GetValue(UnityEngine.Object.FindObjectOfType<GameContextRoot>());
            var binder = typeof(MVCContext).GetProperty("injectionBinder", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(context);
            return ((InjectionBinder)binder).GetInstance<T>();
        }
    }
}
