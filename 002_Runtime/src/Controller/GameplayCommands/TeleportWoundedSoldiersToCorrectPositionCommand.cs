using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Unit;
using Runtime.Model.Headquarters;
using UnityEngine;
using UnityEngine.AI;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Command for moving wounded soldiers to their positions. It takes the unit and HQ runtime
    /// models.
    /// </summary>
    public class TeleportWoundedSoldiersToCorrectPositionCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        #region Inject properties

        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }
        
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        #endregion
        
        /// <summary>
        /// Both injected models are set before Execute runs.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
