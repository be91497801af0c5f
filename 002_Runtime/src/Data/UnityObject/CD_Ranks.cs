/*
 * Config asset that stores rank textures, rank sprites and a map from rank number to RankType.
 */
using System.Collections.Generic;
using Runtime.Enums;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_Ranks", menuName = "ScriptableObjects/Config/CD_Ranks",order = 0)]
    public class CD_Ranks : SerializedScriptableObject
    {
        public List <Texture> rankTextures;
        public List <Sprite> rankSprites;
        /// <summary>
        /// Nothing here ties these int keys to the indices of the texture and sprite lists, and the
        /// dictionary is saved only through Odin.
        /// </summary>
        public Dictionary <int, RankType> rankTypes;
    }
}
