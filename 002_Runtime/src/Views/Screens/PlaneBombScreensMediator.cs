using Runtime.Entity.Mounts;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Views.Screens
{
    /// <summary>
    /// Looks up the plane mount among the units, then pushes its bomb count to the view whenever it
    /// changes.
    /// </summary>
    public class PlaneBombScreensMediator : BaseMVCScreenMediator<PlaneBombScreensView>
    {
        [Inject] private PlaneBombScreensView _view { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        private PlaneMount _planeMount;
        private int _prevBombCount = 0;

        private void LateUpdate()
        {
            if (!_planeMount) FindPlaneMount();
            if (!_planeMount || _planeMount.bombCount == _prevBombCount) return;
            _prevBombCount = _planeMount.bombCount;
            _view.SetBombCount(_prevBombCount);
        }

        public override void OnRegister()
        {
            base.OnRegister();
            FindPlaneMount();
        }

        private void FindPlaneMount()
        {
            // Selects the unit in the scene that is a plane mount.
            var plane = runtimeUnitModel.AllUnits.Find(vo => vo.gameObjectRef && vo.gameObjectRef.GetComponentInChildren<PlaneMount>());
            // With no matching unit, _planeMount stays null.
            if(plane != null)
                _planeMount = plane.gameObjectRef.GetComponentInChildren<PlaneMount>();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
