/*
 * Asset that holds a list of PoolHelperVo entries and a resources path string.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName = "RD_PoolHelper", menuName = "ScriptableObjects/Config/RD_PoolHelper", order = 0)]
    public class RD_PoolHelper : ScriptableObject
    {
        public List<PoolHelperVo> List;
        /// <summary>
        /// The field is private but still serialized, so it is set in the inspector and saved in
        /// the asset, yet no other class reads it directly.
        /// </summary>
        [SerializeField] private string _projectResourcesPath;
    }
}
