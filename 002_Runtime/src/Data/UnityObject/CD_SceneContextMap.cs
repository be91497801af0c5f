/*
 * Config asset that maps each ContextType to a scene name string, and names the context to start
 * in.
 */
using System.Collections.Generic;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_SceneContextMap", menuName = "ScriptableObjects/Config/CD_SceneContextMap",order = 0)]
    public class CD_SceneContextMap : SerializedScriptableObject
    {
        public Dictionary<ContextType, string> sceneContextMap;
        /// <summary>
        /// Nothing here checks that initialSceneContext is a key in sceneContextMap.
        /// </summary>
        public ContextType initialSceneContext;
    }
}
