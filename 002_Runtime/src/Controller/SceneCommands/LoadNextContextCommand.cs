using System;
using DG.Tweening;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Runtime.Enums;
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
		/// Loads the scene of the context that follows the active scene's context; after the last
		/// context nothing is loaded.
		/// </summary>
		public override void Execute()
		{
			var next = sceneContextModel.GetContextType(SceneManager.GetActiveScene().name) + 1;
			if (Enum.IsDefined(typeof(ContextType), next))
				gameSignals.LoadScene.Dispatch(sceneContextModel.GetSceneName(next));
		}
	}
}
