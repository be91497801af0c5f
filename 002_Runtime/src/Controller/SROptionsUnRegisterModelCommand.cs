/*
 * Removes the injected model of type TModel from SRDebug's option containers when executed.
 */
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller
{
    public class SROptionsUnRegisterModelCommand<TModel> : MVCCommand where TModel : class
    {
	    [Inject]
	    public TModel Model { get; set; }

	    public override void Execute()
	    {
		    SRDebug.Instance.RemoveOptionContainer(Model);
	    }
    }
}
