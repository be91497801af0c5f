using System.Collections.Generic;
using Runtime.Definitions;

namespace Runtime.Model.EntityData
{
    /// <summary>
    /// Spawner settings of the entities, by index; an index with none gives an empty entry.
    /// </summary>
    public class EntityInformation
    {
        public readonly Dictionary<int, EntityInfo> infos = new Dictionary<int, EntityInfo>();

        public EntityInfo GetEntityInfo(int index) => infos.TryGetValue(index, out var info) ? info : new EntityInfo();
    }

    public class EntityInfo
    {
        public IEntitySpawnerConfig EntitySpawnerConfig;
    }
}
