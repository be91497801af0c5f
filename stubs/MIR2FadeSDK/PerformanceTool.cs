// Stand-in for the performance tool SDK (MIR2FadeSDK): no device to measure, so Initialize only keeps the prefab.
using UnityEngine;

namespace MIR2FadeSDK
{
    public static class PerformanceTool
    {
        public static GameObject Prefab { get; private set; }

        public static void Initialize(GameObject prefab) => Prefab = prefab;
    }
}
