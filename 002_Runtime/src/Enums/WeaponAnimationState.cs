namespace Runtime.Enums
{
    /// <summary>
    /// Index of each weapon clip in the animator controller.
    /// </summary>
    public enum WeaponAnimationState
    {
        Aim,
        Fire,
        Idle
    }
}
