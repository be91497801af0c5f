// Stand-in for Nice Vibrations (Lofelt.NiceVibrations): haptics on a device with no motor: nothing plays; each preset
// asked for is printed.
namespace Lofelt.NiceVibrations
{
    public static class HapticPatterns
    {
        public enum PresetType
        {
            HeavyImpact
        }
    }

    public sealed class HapticController
    {
        public static HapticController Instance { get; } = new HapticController();

        public void PlayPresetForDuration(HapticPatterns.PresetType presetType) => UnityEngine.Debug.Log("[Haptics] " + presetType);
    }
}
