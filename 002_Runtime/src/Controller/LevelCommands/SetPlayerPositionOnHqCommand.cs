/*
 * MVC command that receives the runtime unit and HQ models by injection; its Execute has no
 * statements, so running it changes no state.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    public class SetPlayerPositionOnHqCommand : MVCCommand
    {
        #region Injection

        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        #endregion

        public override void Execute()
        {
        }
    }
}
