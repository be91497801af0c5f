using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;

namespace Runtime.Controller
{
    public class RateUsCommand : MVCCommand
    {
	    /// <summary>
	    /// The rating arrives as an injected int, and its range is not checked.
	    /// </summary>
	    [Inject]
	    private int star { get; set; }

	    /// <summary>
	    /// A rating of four or five stars sends the player to the store page, as the SDK's rate popup does.
	    /// </summary>
	    public override void Execute()
		{
			if (star >= 4) UnityEngine.Application.OpenURL("market://details?id=" + UnityEngine.Application.identifier);
		}
    }
}
