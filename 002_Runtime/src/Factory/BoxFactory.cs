using Runtime.Behaviours.Collectables.DropBox;
using UnityEngine;

namespace Runtime.Factory
{
    public static class BoxFactory
    {
        public static Box Spawn(Vector3 position, Quaternion rotation, Transform parent)
        {
            var box = new GameObject(nameof(Box)).AddComponent<Box>();
            box.transform.SetParent(parent);
            box.transform.SetPositionAndRotation(position, rotation);
            return box;
        }
    }
}
