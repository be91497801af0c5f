using System;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// A special strike the player holds (the plane, the nuke): how many are stored of how many,
    /// and whether one is ready to launch.
    /// </summary>
    [Serializable]
    public class SpecialItemBuildingVo
    {
        public CapacityVo CapacityVo = new CapacityVo();
        public bool IsLaunchAvailable;
    }

    [Serializable]
    public class CapacityVo
    {
        public int Value;
        public int MaxValue;
    }
}
