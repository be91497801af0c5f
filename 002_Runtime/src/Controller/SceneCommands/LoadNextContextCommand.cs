using System;
using Common;
using DG.Tweening;
using Fight.Base.MapCollider;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Manager.Context;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.AI;
using Zenject;
using Object = UnityEngine.Object;

namespace Runtime.Controller.SceneCommands
{
	public class LoadNextContextCommand : MVCCommand
	{
		[Inject]
		private GameSignals gameSignals { get; set; }

		[Inject]
		private ISceneContextModel sceneContextModel { get; set; }
		/// <summary>
		/// Execute does nothing, so advancing to the next context has no effect through this
		/// command.
		/// </summary>
		public override void Execute()
		{
		}
	}
}
