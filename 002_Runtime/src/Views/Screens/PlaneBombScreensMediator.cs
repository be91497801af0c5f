using Runtime.Entity.Mounts;
using Runtime.Model.Mount;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Looks up the player's plane mount when the mediator registers; the bomb count is not pushed
    /// to the view here.
    /// </summary>
    public class PlaneBombScreensMediator : BaseMVCScreenMediator<PlaneBombScreensView>
    {
        [Inject] private PlaneBombScreensView _view { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        private PlaneMount _planeMount;
        private int _prevBombCount = 0;

        private void LateUpdate()
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Selects the unit whose level grants the mount-attach module and whose attached mount
            // name equals the plane mount name.
            var plane = runtimeUnitModel.GetPower(null, false, vo=> vo.UnitDefinitionLevel.HasNewModule(Runtime.Definitions.BaseUnitProperties.ModifierSpecialData.Module.CanAttachMount) 
                    && Runtime.Definitions.BaseUnitProperties.MountDefinitionNameContainerProperties.MountNames.Plane.Equals(  vo.AttachData.MountName ));
            // With no matching unit, _planeMount stays null.
            if(plane != null)
                _planeMount = plane.AttachData.AttachRoot.GetComponentInChildren<PlaneMount>();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
