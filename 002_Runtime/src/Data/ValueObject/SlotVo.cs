using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    /// <summary>
    /// A building slot: the prefab placed in it and the children that prefab brings.
    /// </summary>
    [Serializable]
    public class SlotVo
    {
        public SlotPrefabVo SlotPrefabVo;
        public List<SlotChildVo> SlotChildVos;

        public bool HasValidData() => SlotPrefabVo != null;
        public bool IsSlotEmpty() => SlotChildVos == null || SlotChildVos.Count == 0;
    }

    [Serializable]
    public class SlotPrefabVo
    {
        public float Level;
        public GameObject prefab;

        public bool HasValidData() => prefab != null;
    }

    public enum BaseAssetKey
    {
        Prefab,
        AddressablePrefab
    }

    [Serializable]
    public class SlotChildVo
    {
        public bool IsPrimary;
        public BaseAssetKey BaseAssetKey;
        public SlotPrefabVo GameObjectReference;

        public bool HasValidData() => GameObjectReference != null && GameObjectReference.HasValidData();
    }

    [Serializable]
    public class AddressablePrefabVo : SlotChildVo
    {
        public SlotPrefabVo AddressableGameObjectReference;
    }

    /// <summary>
    /// One currency of a level price: the full amount and what is already paid in.
    /// </summary>
    public struct CurrencyRequirement
    {
        public int TotalCurrencyAmount;
        public int CurrentCurrencyAmount;
    }
}
