/*
 * Serializable wrapper around the array of building placements that make up the HQ.
 */
using System;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public struct HeadquartersConfigVo
    {
        [Header("[PLAYER_HQ_CONFIG]")]
        [SerializeField] public BuildingPlacement[] buildingPlacements;
    }
}
