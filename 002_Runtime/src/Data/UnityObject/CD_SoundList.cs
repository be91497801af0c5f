using System;
using System.Collections.Generic;
using Runtime.Enums;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName  = "CD_SoundList", menuName = "ScriptableObjects/Config/CD_SoundList",order = 0)]
    public class CD_SoundList : SerializedScriptableObject
    {
        /// <summary>
        /// OdinSerialize lets Odin save this dictionary. Each SoundType maps to one clip only.
        /// </summary>
        [OdinSerialize] public Dictionary<SoundType, AudioClip> sounds;

        /// <summary>
        /// The clip for a SoundType name, or null when the list has none.
        /// </summary>
        public AudioClip GetSound(string soundName)
        {
            return Enum.TryParse(soundName, out SoundType soundType) && sounds.TryGetValue(soundType, out var clip) ? clip : null;
        }
    }
}
