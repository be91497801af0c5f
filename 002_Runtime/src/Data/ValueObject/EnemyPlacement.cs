/*
 * Serializable placement of one enemy: its pool key, unit level and weapon overrides, local
 * transform, and section index.
 */
using System;
using Runtime.Enums;
using Runtime.Utility;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public struct EnemyPlacement
    {
        public PoolKey enemyPoolKey;
        public int overrideUnitLevel;
        public WeaponType overrideUnitWeapon;
        /// <summary>
        /// Uses the project's Serializable vector and quaternion types, unlike BuildingPlacement.
        /// </summary>
        public SerializableVector3 localPosition;
        public SerializableQuaternion localRotation;
        public SerializableVector3 localScale;
        public int sectionIndex;
    }
}
