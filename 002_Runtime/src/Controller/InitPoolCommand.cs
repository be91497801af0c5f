using System;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using UnityEngine;
using Object = UnityEngine.Object;
using Runtime.Model;

namespace Runtime.Controller
{
    public class InitPoolCommand : MVCCommand
    {
	    /// <summary>
	    /// Both models are filled by injection when the command is created.
	    /// </summary>
	    [Inject]
	    public IObjectPoolModel PoolModel { get; set; }

	    [Inject]
	    public IGameModel GameModel { get; set; }

	    public override void Execute()
		{
		}
    }
}
