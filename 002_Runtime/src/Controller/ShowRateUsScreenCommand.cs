using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Controller
{
    public class ShowRateUsScreenCommand : MVCCommand
    {
        /// <summary>
        /// The injection binder fills this private property even without a public setter.
        /// </summary>
        [Inject]
        private ScreenSignals screenSignals { get; set; }

    public override void Execute()
	{
		screenSignals.Open.Dispatch(typeof(Views.Screens.RateUsScreensView));
		}
    }
}
