/*
 * Config asset holding a plain list of prefab GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_Prefabs", menuName = "ScriptableObjects/Config/CD_Prefabs", order = 0)]
    public class CD_Prefabs : ScriptableObject
    {
        /// <summary>
        /// The list keeps the order set in the inspector.
        /// </summary>
        public List<GameObject> prefabList;
    }
}
