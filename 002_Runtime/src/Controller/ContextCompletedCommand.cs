using Base.Scripts.Runtime.Manager.Analytics.AppsFlyer;
using DG.Tweening;
using GoogleMobileAds.Api;
using JetBrains.Annotations;
using Lean.Pool;
using ModestTree;
using MVC.Base.Runtime.Abstract.Controller;
using MVC.Base.Runtime.Abstract.Model;
using MVC.Base.Runtime.Abstract.View;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Common;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.SceneContextModel;
using Runtime.Signals;
using UnityEngine;
using Zenject;

namespace Runtime.Controller
{
    public class ContextCompletedCommand : MVCCommand
    {
        /// <summary>
        /// Zenject fills this private property at injection, before Execute runs.
        /// </summary>
        [Inject]
        private GameSignals gameSignals { get; set; }

        /// <summary>
        /// Execute does nothing, so finishing a context sends no signal through gameSignals.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
