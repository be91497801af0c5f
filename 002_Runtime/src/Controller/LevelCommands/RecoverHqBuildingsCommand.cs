/*
 * Injects the player, HQ and level config models, but its Execute body is empty. Running it reads
 * and changes no state.
 */
#region

using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Constants;
using Runtime.Manager;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Entity;
using Runtime.Entity.Animations;
using Runtime.Model.Player;
using Runtime.Model.PrefabModel;
using Runtime.Signals;
using Runtime.Util;
using UnityEngine;

#endregion

namespace Runtime.Controller.LevelCommands
{
    public class RecoverHqBuildingsCommand : MVCCommand
    {
        [Inject]
        private IPlayerModel          playerModel         { get; set; }
        [Inject]
        private IRuntimeHqModel       runtimeHqModel      { get; set; }
        [Inject]
        private ILevelConfigDataModel levelConfigDataModel { get; set; }

        /// <summary>
        /// Dispatching this command returns at once and has no effect.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
