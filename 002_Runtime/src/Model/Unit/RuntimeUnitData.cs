using Runtime.Entity.Buildings;

namespace Runtime.Model.Unit
{
    /// <summary>
    /// Runtime links of the player's units: the building the player's weapon comes from.
    /// </summary>
    public class RuntimeUnitData
    {
        public AmmoHqBuildingMono playerWeaponBuilding;
    }
}
