namespace Runtime.Enums
{
    /// <summary>
    /// Weapons a mount building can give the player.
    /// </summary>
    public enum MountsEnum
    {
        None,
        MountM60,
        MountMG34,
        HeavyMachineGun,
        KM50
    }
}
