using System;
using UnityEngine;

namespace Runtime.Data.ValueObject.AssetValueObjects
{
    /// <summary>
    /// Per-level soldier radii and weapon presets, loaded from Resources by level.
    /// </summary>
    public class SoldierInitialData : ScriptableObject
    {
        public SoldierInitialValue Value;

        [Serializable]
        public class SoldierInitialValue
        {
            public float[] visionRadiuses = new float[0];
            public float[] attackRadiuses = new float[0];
            public float[] impactRadiuses = new float[0];
            public int[] weaponPresetIndices = new int[0];
        }
    }
}
