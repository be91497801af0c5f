// Stand-in for the performance tool SDK (MIR2FadeSDK): no device to measure, so Initialize does nothing.
using UnityEngine;

namespace MIR2FadeSDK
{
    public static class PerformanceTool
    {
        public static void Initialize(GameObject prefab)
        {
        }
    }
}
