/*
 * Shows or clears the tutorial location indicator: a clear request closes its screen; otherwise
 * the screen is opened, its view is looked up in the scene, and the view is pointed from a start
 * transform to a target with an optional timeout and message.
 */
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Model.Unit;
using Runtime.Views.Screens;
using Runtime.Extensions;

namespace Runtime.Controller.GameplayCommands.TutorialCommands
{
    public class IndicateLocationCommand : MVCCommand
    {
        [Inject] private LocationIndicatorScreensView.IndicateLocationArgs args { get; set; }
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
            if (args.clear)
            {
                screenSignals.Send(new MVC.Base.Runtime.Impl.Signals.ScreenCloseSignal(Constants.GameScreens.LocationIndicator));
                return;
            }

            // The indicator points from the given transform, or from the player when asked to.
            screenSignals.Open(Constants.GameScreens.LocationIndicator);
            var view = UnityEngine.Object.FindObjectOfType<LocationIndicatorScreensView>();
            // The view is found by type only after opening; if none exists, nothing is shown.
            if (view == null) return;
            var from = args.from;
            if (from == null && args.userPlayerIfFromIsNull && runtimeUnitModel.GetPlayer()?.reference != null)
                from = runtimeUnitModel.GetPlayer().reference.transform;
            // A non-positive selfDestroyAfter becomes -1, so 0 gives -1 while 3 stays 3.
            view.ShowPosition(from, args.to, args.selfDestroyAfter > 0 ? args.selfDestroyAfter : -1, args.message);
        }
    }
}
