using System;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Config;
using Runtime.Manager.ObjectPool;
using Runtime.ObjectGeneralBehaviour;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;
using Runtime.Model;
using Runtime.Soldier;

namespace Runtime.Controller
{
    public class InitPoolCommand : MVCCommand
    {
	    /// <summary>
	    /// Both models are filled by Zenject when the command is created.
	    /// </summary>
	    [Inject]
	    public IObjectPoolModel PoolModel { get; set; }

	    [Inject]
	    public IGameModel GameModel { get; set; }
	    // Methods

	    public override void Execute()
		{
		}
    }
}
