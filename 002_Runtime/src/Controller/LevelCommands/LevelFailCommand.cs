/*
 * A level-fail command whose Execute has an empty body, so running it changes no model, signal or
 * screen and dispatches nothing.
 */
using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Game;
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    public class LevelFailCommand : MVCCommand
    {
        public override void Execute()
        {

        }
    }
}
