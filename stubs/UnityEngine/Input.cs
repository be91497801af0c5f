// Stand-in for UnityEngine.Input: the axes the host's "axis X Y" command sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        static Input() => PlayerLoop.Resetting += Axes.Clear;

        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0f;

        /// <summary>Set by the host, as a device would.</summary>
        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;
    }
}
