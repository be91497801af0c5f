using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Unit;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Takes no parameter and depends only on the runtime unit model, so which mount it clears is
    /// decided from that model alone.
    /// </summary>
    public class ClearAnyMountIfPresentCommand : MVCCommand
    {
        #region Injected Properties
        
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        #endregion

        public override void Execute()
        {
        }
    }
}
