/*
 * Binds the generic building manager view to BuildingVo and adds nothing of its own.
 */
using Runtime.Data.ValueObject;

namespace Runtime.Views.Managers.BuildingManager
{
    public class BuildingManagerView : BaseBuildingManagerView<BuildingVo>
    {
    }
}
