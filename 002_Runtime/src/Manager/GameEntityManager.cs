using System.Collections.Generic;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Manager
{
    /// <summary>
    /// Shared entity settings; materials are keyed by entity type and name.
    /// </summary>
    public class GameEntityManager
    {
        private static readonly GameEntityManager s_instance = new GameEntityManager();

        public GameEntities cdGameEntities = new GameEntities();

        public static GameEntityManager Get() => s_instance;
    }

    public class GameEntities
    {
        public Dictionary<string, Material> materials = new Dictionary<string, Material>();

        public Material GetMaterial(GameEntityType gameEntityType, string materialName)
        {
            return materials.TryGetValue(gameEntityType + "/" + materialName, out var material) ? material : null;
        }
    }
}
