/*
 * Config asset holding the player's headquarters layout as one HeadquartersConfigVo.
 */
using Runtime.Data.ValueObject;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_PlayerHqConfig", menuName = "ScriptableObjects/Config/CD_PlayerHqConfig", order = 0)]
    public class CD_PlayerHqConfig : ScriptableObject
    {
        /// <summary>
        /// This asset relies on Unity's own serializer, not Odin, so every nested type must be
        /// [Serializable].
        /// </summary>
        [SerializeField] public HeadquartersConfigVo headquartersConfigVo;
    }
}
