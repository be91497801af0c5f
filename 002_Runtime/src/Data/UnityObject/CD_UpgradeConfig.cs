/*
 * Config asset giving a starting upgrade level and the UpgradeVo upgrade data.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_UpgradeConfig", menuName = "ScriptableObjects/Config/CD_UpgradeConfig",order = 0)]
    public class CD_UpgradeConfig : SerializedScriptableObject
    {
        /// <summary>
        /// This is 0 when the asset leaves it unset.
        /// </summary>
        public int startUpgradeLevel;
        [SerializeField] public UpgradeVo upgradeVo;
    }
}
