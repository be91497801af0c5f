using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Concrete.Data.RuntimeTweak;
using MVC.Base.Runtime.Signals;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Game;
using Runtime.Game.Balance;
using Runtime.Game.Utils;
using Runtime.InputHandling;
using Runtime.Interfaces;
using Runtime.Managers;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Navigation;
using Runtime.Model.Player;
using Runtime.Model.Player.Platform;
using Runtime.Model.StandDynamic;
using Runtime.Model.Unit;
using Runtime.Signals;
using Runtime.Utility.Analytics;
using Runtime.Utility.PlayerPrefsUtil;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command bound to level failure. Execute has no body, so running it changes no model or
    /// signal state.
    /// </summary>
    public class LevelFailCommand : MVCCommand
    {
        public override void Execute()
        {

        }
    }
}
