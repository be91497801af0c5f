using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Units
{
    /// <summary>
    /// The weapon slot of a unit, named by a MountsEnum member.
    /// </summary>
    public class UnitSlotMono : MonoBehaviour
    {
        private string _equippedMount = nameof(MountsEnum.None);

        public string GetCurrentlyEquippedMounts() => _equippedMount;

        public void EquipWeapon(string mount) => _equippedMount = mount;
    }
}
