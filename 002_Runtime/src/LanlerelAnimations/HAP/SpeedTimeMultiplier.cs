/*
 * Serializable pair of a name and an animation speed float.
 */
using System;

namespace LanlerelAnimations.HAP
{
    [Serializable]
    public class SpeedTimeMultiplier
    {
        public string name;
        public float AnimSpeed;
    }
}
