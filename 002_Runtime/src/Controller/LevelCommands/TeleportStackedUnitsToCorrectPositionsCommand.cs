/*
 * MVC command that receives the unit stack, HQ and runtime unit models by injection; its Execute
 * has no statements, so dispatching it moves no units and changes no model.
 */
using Cinemachine;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;
using Runtime.Model.Unit;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    public class TeleportStackedUnitsToCorrectPositionsCommand : MVCCommand
    {
        #region Injection

        [Inject] private IUnitStackModel unitStackModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        #endregion

        public override void Execute()
        {
        }
    }
}
