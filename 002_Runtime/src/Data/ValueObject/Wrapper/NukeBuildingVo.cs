/*
 * Saved state of a building that fires on a timer: per-level intervals, time left until the next
 * shot, and its state.
 */
using System;
using Runtime.Enums;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public class NukeBuildingVo : HqBuildingVo
    {
        public float remainingTimeToNextFire;
        
        public int[] fireTimersInSeconds;
        
        public bool  hasSetLevelInitialValues;

        public NukeBuildingState nukeState;
    }
}
