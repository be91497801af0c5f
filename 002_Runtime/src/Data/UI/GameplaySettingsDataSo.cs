using System;

namespace Runtime.Data.UI
{
    /// <summary>
    /// Gameplay look settings: how the ground progress rectangles are darkened.
    /// </summary>
    [Serializable]
    public class GameplaySettingsDataSo
    {
        public VfxProgressBarGroundDataVo progressRectangleColorData = new VfxProgressBarGroundDataVo();
    }

    [Serializable]
    public class VfxProgressBarGroundDataVo
    {
        public float valueDecreaseAmount;
        public float saturationDecreaseAmount;
    }
}
