using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Model.Headquarters;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    public class InstantFireNukeCommand : MVCCommand
    {
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        /// <summary>
        /// Execute is empty, so dispatching this command has no effect.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
