using Runtime.Data.ValueObject.Wrapper;
using UnityEngine.Events;

namespace SignalSystem
{
    /// <summary>
    /// Stacker signals shared by the buildings.
    /// </summary>
    public class StackSignals
    {
        public static StackSignals Instance = new StackSignals();

        public UnityAction<NukeBuildingVo> onCheckNukeBuildingStackerVisibility;
    }
}
