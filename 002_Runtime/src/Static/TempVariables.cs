using UnityEngine;

namespace Runtime.Static
{
    /// <summary>
    /// Shared tuning values: where dispensers drop currency, and how often ammo is drawn.
    /// </summary>
    public static class TempVariables
    {
        public static Transform DispenserBeltDropTransform => _dispenserBeltDrop ? _dispenserBeltDrop : _dispenserBeltDrop = new GameObject(nameof(DispenserBeltDropTransform)).transform;
        private static Transform _dispenserBeltDrop;
        public static float AmmoStackDrawInterval = 0.2f;
    }

    public static class StaticData
    {
        public static int ObstacleLayerMask = 1 << 0;
    }
}
