/*
 * Serializable movement settings: three float distances or rates plus an airControl flag.
 */
using System;

namespace LanlerelAnimations.SA
{
    [Serializable]
    public class MAdvancedSettings
    {
        public float groundCheckDistance;
        public float stickToGroundHelperDistance;
        public float slowDownRate;
        public bool airControl;
    }
}
