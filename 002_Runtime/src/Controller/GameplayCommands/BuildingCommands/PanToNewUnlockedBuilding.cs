/*
 * Pans the camera to the injected building through a coroutine started on the update provider.
 * Execute only schedules the routine and returns, so the camera work runs after the command
 * finishes.
 */
using System.Collections;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using Runtime.Model.Headquarters;
using Runtime.Signals;
using Sirenix.Serialization;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class PanToNewUnlockedBuilding : MVCCommand
    {
        [Inject] private HqBuildingVo hqBuildingVo { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        [Inject] private IUpdateProvider updateProvider { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        public override void Execute()
        {
            updateProvider.StartCoroutine(AnimationRoutine());
        }

        private IEnumerator AnimationRoutine()
        {
            // Yields once so both dispatches happen on a later update, not inside Execute.
            yield return null;

            // The busy status is sent before the pan request, so listeners already see the camera
            // as occupied when the pan starts.
            gameplaySignals.OnCameraActionStatusChange.Dispatch(CameraActionStatus.Buisy);
            cameraSignals.PanInOutToObject.Dispatch(hqBuildingVo.gameObjectRef.transform);
        }
    }
}
