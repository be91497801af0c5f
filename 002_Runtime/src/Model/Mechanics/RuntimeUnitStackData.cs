using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings;

namespace Runtime.Model.Mechanics
{
    /// <summary>
    /// The stacking building units go to now, and the building that decides it.
    /// </summary>
    public class RuntimeUnitStackData
    {
        public HqBuildingVo currentStackingBuildingWrapper = new HqBuildingVo();
        public UnitStackingHqBuildingMono currentStackingBuilding;
    }
}
