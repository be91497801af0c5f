using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Units;
using Runtime.Model.Headquarters;
using Runtime.Model.Mechanics;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    /// <summary>
    /// Execute has an empty body, so running this command changes no unit state; the injected unit
    /// model is never read.
    /// </summary>
    public class SetEnemyIdleStateCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
           
        }
    }
}
