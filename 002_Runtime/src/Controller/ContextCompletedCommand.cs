using DG.Tweening;
using JetBrains.Annotations;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Abstract.View;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller
{
    public class ContextCompletedCommand : MVCCommand
    {
        /// <summary>
        /// The injection binder fills this private property at injection, before Execute runs.
        /// </summary>
        [Inject]
        private GameSignals gameSignals { get; set; }

        /// <summary>
        /// Reports through gameSignals that the context has finished.
        /// </summary>
        public override void Execute()
        {
            gameSignals.OnContextDone.Dispatch();
        }
    }
}
