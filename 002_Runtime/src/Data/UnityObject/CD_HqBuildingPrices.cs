/*
 * Config asset that stores HQ building prices, keyed by BuildingType.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_HqBuildingPrices", menuName = "ScriptableObjects/Config/CD_HqBuildingPrices",order = 0)]
    public class CD_HqBuildingPrices : SerializedScriptableObject
    {
        /// <summary>
        /// For each building type there is a list of lists: each inner list is one price made of
        /// CurrencyItemVo items, and only Odin can store this nested shape.
        /// </summary>
        [SerializeField] public Dictionary<BuildingType, List<List<CurrencyItemVo>>> hqBuildingPrices;
    }
}
