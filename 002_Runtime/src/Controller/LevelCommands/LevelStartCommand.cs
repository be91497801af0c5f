using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Concrete.Data.Prefs;
using MVC.Base.Runtime.Concrete.Data.RuntimeTweak;
using MVC.Base.Runtime.Signals;
using Runtime.Game;
using Runtime.InputHandling;
using Runtime.Interfaces;
using Runtime.Managers;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.Navigation;
using Runtime.Model.Player;
using Runtime.Model.Player.Platform;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command bound to level start. The screen signals are injected, but Execute reads nothing and
    /// dispatches nothing.
    /// </summary>
    public class LevelStartCommand : MVCCommand
    {
        [Inject]
        private ScreenSignals screenSignals { get; set; }

        public override void Execute()
        {
        }
    }
}
