// Stand-in for Nice Vibrations (Lofelt.NiceVibrations): haptics on a device with no motor; the last preset is kept.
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

        public HapticPatterns.PresetType? lastPreset { get; private set; }

        public void PlayPresetForDuration(HapticPatterns.PresetType presetType) => lastPreset = presetType;
    }
}
