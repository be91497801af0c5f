using Runtime.Data.ValueObject;
using Runtime.Enums;
using UnityEngine;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Headquarters;
using Runtime.Signals;
using Runtime.Model.Player;
using DG.Tweening;



namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Command for handing grounded tags to the dispenser. It takes the HQ and level data runtime
    /// models by injection.
    /// </summary>
    public class TransferGroundedTagsToDispenserCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        #region Inject Properties

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel{ get; set; }

        #endregion
        
        /// <summary>
        /// Both injected models are set before Execute runs.
        /// </summary>
        public override void Execute()
        {

        }

    }
}
