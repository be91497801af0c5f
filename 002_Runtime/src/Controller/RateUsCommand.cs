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
	    // Methods

	    public override void Execute()
		{
		}
    }
}
