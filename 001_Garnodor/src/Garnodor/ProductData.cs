/*
 * Serializable in-app product entry with a shared ID, separate Android and iOS store IDs, and a
 * Unity Purchasing ProductType.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Garnodor
{
    [Serializable]
    public class ProductData
    {
        [SerializeField] public string ProductID;
        [SerializeField][UnityEngine.Serialization.FormerlySerializedAs("AndroidProductId")] public string AndroidProductId;
        [SerializeField][UnityEngine.Serialization.FormerlySerializedAs("iOSProductId")] public string iOSProductId;

        [SerializeField] public ProductType ProductType;
    }
}
