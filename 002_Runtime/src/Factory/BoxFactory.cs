using Runtime.Behaviours.Collectables.DropBox;
using UnityEngine;

namespace Runtime.Factory
{
    public static class BoxFactory
    {
        public static Box Spawn(Vector3 position, Quaternion rotation, Transform parent)
        {
            // A box is made from the drop box prefab.
            var prefab = Resources.Load<GameObject>(nameof(Enums.PoolKey.Building_DropBox_1));
            return Object.Instantiate(prefab, position, rotation, parent).GetComponent<Box>();
        }
    }
}
