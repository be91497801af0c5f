/*
 * Config asset that maps each PoolKey to its BaseGameEntityVo entity data.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_EntityData", menuName = "ScriptableObjects/Config/CD_EntityData",order = 0)]
    public class CD_EntityData : SerializedScriptableObject
    {
        /// <summary>
        /// Unity alone does not serialize a Dictionary; this map is saved only through Odin's
        /// SerializedScriptableObject.
        /// </summary>
        [SerializeField] public Dictionary<PoolKey, BaseGameEntityVo> entityDataMap;
    }
}
