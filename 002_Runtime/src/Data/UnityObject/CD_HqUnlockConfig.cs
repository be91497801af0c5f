using System;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_HqUnlockConfig", menuName = "ScriptableObjects/Config/CD_HqUnlockConfig", order = 0)]
    public class CD_HqUnlockConfig : SerializedScriptableObject
    {
        /// <summary>
        /// Buildings are referred to by string here, so a renamed placement has to be renamed in
        /// these entries too.
        /// </summary>
        [Serializable]
        public struct UnlockConfig
        {
            [SerializeField] public string referencedBuildingPlacementName;
            [SerializeField] public string[] requiredBuildings;
            [SerializeField] public int visibleAtPlayerRank;
            [SerializeField] public int[] buildingLevelsUnlockRank; //Controls which building will be visible depends on player's rank
            [SerializeField] public int[] buildingLevelsEnabledLevel; //Controls building levels which player have access to depends on his rank
            [SerializeField] public UnlockCondition[] Conditions;
        }

        [Serializable]
        public struct UnlockCondition
        {
            public UnlockConditionEnum condition;
            public string parameter1;
        }
        
        /// <summary>
        /// This is an array, so entries keep their order and duplicate placement names are not
        /// rejected.
        /// </summary>
        [SerializeField] public UnlockConfig[] unlockConfig;
    }
}
