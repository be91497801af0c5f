/*
 * Starts the first scene: looks up the initial context in the scene context model and sends that
 * context's scene name on the LoadScene signal.
 */
using System;
using DG.Tweening;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Manager;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Controller.SceneCommands
{
    public class LoadInitialContextCommand : MVCCommand
    {
        [Inject]
        private GameSignals gameSignals { get; set; }

        [Inject]
        private ISceneContextModel sceneContextModel { get; set; }

        /// <summary>
        /// Asks for the scene of the initial context to be loaded.
        /// </summary>
        public override void Execute()
        {
            // The context is looked up first and then turned into its scene name, so LoadScene
            // receives a name, not a context.
            gameSignals.LoadScene.Dispatch(sceneContextModel.GetSceneName(sceneContextModel.GetInitialContext()));
        }
    }
}
