/*
 * Looks up entity data by pool key in a config asset that is loaded from Resources after
 * construction. GetDataFor reads straight from that asset's map.
 */
using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.EntityData
{
    public class EntityDataModel : IEntityDataModel
    {
        private CD_EntityData _entityData;

        public EntityInformation AllEntityInformation { get; } = new EntityInformation();

        public BaseGameEntityVo GetDataFor(PoolKey poolKey)
        {
            return _entityData.entityDataMap[poolKey];
        }

        [PostConstruct]
        private void OnPostConstruct()
        {
            // First() throws when no such asset exists under the config path.
            _entityData = Resources
                .LoadAll<CD_EntityData>(DataKey.ResourceConfigBasePath)
                .First();
        }
    }
}
