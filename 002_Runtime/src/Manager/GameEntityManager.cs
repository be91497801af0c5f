using Runtime.Enums;
using UnityEngine;

namespace Runtime.Manager
{
    /// <summary>
    /// Shared entity settings.
    /// </summary>
    public class GameEntityManager
    {
        private static readonly GameEntityManager s_instance = new GameEntityManager();

        public GameEntities cdGameEntities = new GameEntities();

        public static GameEntityManager Get() => s_instance;
    }

    public class GameEntities
    {
        /// <summary>
        /// No material is loaded, so every lookup gives null.
        /// </summary>
        public Material GetMaterial(GameEntityType gameEntityType, string materialName) => null;
    }
}
