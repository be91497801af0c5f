/*
 * Serializable link from a PhysicMaterial to an array of audio clips.
 */
using UnityEngine;

namespace LanlerelAnimations.Utilities
{
    [System.Serializable]
    public class MaterialSound
    {
        public AudioClip[] Sounds;
        public PhysicMaterial material;
    }
}
