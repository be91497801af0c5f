/*
 * Shared serializable data for every game entity: id, name, team, pool key and a local transform
 * snapshot that can be copied from a live GameObject and later put back onto it.
 */
using System;
using Runtime.Enums;
using Runtime.Signals;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class BaseGameEntityVo
    {
        public string id;
        public string name;
        public int team;
        [HideInInspector] public PoolKey poolKey;
        public SerializableVector3 cachedPosition;
        public SerializableQuaternion cachedRotation;
        public SerializableVector3 cachedScale;

        /// <summary>
        /// Runtime-only link, not saved; both transform methods go through it.
        /// </summary>
        [NonSerialized] public GameObject gameObjectRef;

        public void CacheLocalTransformToVo()
        {
            var localTransform = gameObjectRef.transform;
            cachedPosition = localTransform.localPosition;
            cachedRotation = localTransform.localRotation;
            cachedScale = localTransform.localScale;
        }

        public void ApplyCachedTransformFromVo()
        {
            // Unity's bool check also treats a destroyed object as missing, so nothing is applied
            // and the id is logged.
            if (!gameObjectRef)
            {
                Debug.LogError($"No game object + {id}");
                return;
            }

            var localTransform = gameObjectRef.transform;
            localTransform.localPosition = cachedPosition.ToVector3();
            localTransform.localRotation = cachedRotation.ToQuaternion();
            localTransform.localScale = cachedScale.ToVector3();
        }

        /// <summary>
        /// Identity rests on id alone: two entries with equal ids hash and compare alike whatever
        /// their other fields hold, so id must be set before hashing.
        /// </summary>
        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var entityVo = obj as BaseGameEntityVo;
            if (entityVo != null) return string.Equals(entityVo.id, id);

            // Any argument that is not a BaseGameEntityVo, null included, logs an error and
            // compares unequal.
            Debug.LogError("Obje bu tipe uymuyor => " + obj);
            return false;
        }
    }
}
