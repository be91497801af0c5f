using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.EntityData;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using DG.Tweening;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Command with no execute parameter, so the mount and player it works on must come from the
    /// injected models rather than from the caller.
    /// </summary>
    public class AttachPlayerCurrentMountCommand : MVCCommand
    {
        #region Injected Properties

        /// <summary>
        /// Private with a setter so that only the injector assigns it; renaming or removing the
        /// setter would leave it unset.
        /// </summary>
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        
        /// <summary>
        /// Signal group for mount events, shared with the other mount commands in this folder.
        /// </summary>
        [Inject] private MountSignals mountSignals { get; set; }

        #endregion

        public override void Execute()
        {
        }
    }
}
