using Runtime.Model.Level;

namespace Runtime.View.Screens.AirSupport.Rewarded
{
    /// <summary>
    /// What the air-support package asks for, built from the level in play.
    /// </summary>
    public class AirSupportPackageRequirementVo
    {
        public AirSupportPackageRequirementVo(IRuntimeLevelDataModel runtimeLevelDataModel)
        {
        }
    }
}
