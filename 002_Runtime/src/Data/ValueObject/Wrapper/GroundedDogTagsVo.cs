/*
 * Saveable record of tags lying on the ground, keyed by a game object's hash code. Each tag keeps
 * its pose in serializable wrappers plus its currency type, so they can be stored and placed again
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Enums;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class GroundedDogTagsVo
    {
        [Serializable]
        public struct GroundedDogTag
        {
            public SerializableVector3    position;
            public SerializableQuaternion rotation;
            public CurrencyType           currencyType;
        }

        public Dictionary<int, GroundedDogTag> groundedDogTags = new Dictionary<int, GroundedDogTag>();
        
        public void AddGroundedTag(Vector3 pos, Quaternion rotation, CurrencyType currencyType, int gameObjectHashCode)
        {
            GroundedDogTag tag = new GroundedDogTag()
            {
                position        = new SerializableVector3(pos),
                rotation        = new SerializableQuaternion(rotation),
                currencyType    = currencyType
            };
            
            // TryAdd keeps the first tag stored for a hash code, and a second add with the same
            // code is ignored.
            groundedDogTags.TryAdd(gameObjectHashCode, tag);
        }

        public void RemoveGroundedTag(int gameObjectHashCode)
        {
            // Removing a hash code that was never added does nothing.
            groundedDogTags.Remove(gameObjectHashCode);
        }

        public GroundedDogTag[] GetAllGroundedDogTags()
        {
            // Returns a snapshot array, so later adds or removals don't change it. The order
            // doesn't follow the keys.
            return groundedDogTags.Values.ToArray();
        }

        public void ClearAll()
        {
            groundedDogTags.Clear();
        }
    }
}
