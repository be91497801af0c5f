/*
 * Serializable bundle holding one int, float, bool, Vector3 and Component array in a single field.
 */
using UnityEngine;

namespace LanlerelAnimations.Controller.AI
{
    [System.Serializable]
    public struct BrainVars
    {
        public int intValue;
        public float floatValue;
        public bool boolValue;
        public Vector3 V3Value;
        public Component[] Components;
    }
}
