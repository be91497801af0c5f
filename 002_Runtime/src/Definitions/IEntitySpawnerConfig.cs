using UnityEngine;

namespace Runtime.Definitions
{
    /// <summary>
    /// The object an entity spawner makes.
    /// </summary>
    public interface IEntitySpawnerConfig
    {
        GameObject EntityGo { get; }
    }
}
