using UnityEngine;

namespace LanlerelAnimations.Weapons
{
    /// <summary>
    /// Weapon contract that adds a projectile object, a reload flag and ammo counts.
    /// </summary>
    public interface IShootableWeapon : IMWeapon, IMDamager, IMLayer
    {
        GameObject Projectile { get; set; }
        bool IsReloading { get; set; } //Store if is reloading
        int TotalAmmo { get; set; }   //For all the Weapon
        int AmmoInChamber { get; set; }
        int ChamberSize { get; set; }
    }
}
