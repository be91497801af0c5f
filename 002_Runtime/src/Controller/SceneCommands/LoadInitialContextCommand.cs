using System;
using Common;
using DG.Tweening;
using Fight.Base.MapCollider;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Manager;
using Runtime.Manager.Context;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Runtime.Controller.SceneCommands
{
    public class LoadInitialContextCommand : MVCCommand
    {
        /// <summary>
        /// Both dependencies are injected before Execute runs.
        /// </summary>
        [Inject]
        private GameSignals gameSignals { get; set; }

        [Inject]
        private ISceneContextModel sceneContextModel { get; set; }

        /// <summary>
        /// Execute loads no context, so the first scene must be loaded elsewhere.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
