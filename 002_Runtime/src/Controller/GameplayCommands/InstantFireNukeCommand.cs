/*
 * Looks up the nuke building through the runtime HQ model. When that building's Mono is a
 * NukeHqBuildingMono, it dispatches FireNuke with that instance.
 */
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
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }
        /// <summary>
        /// Fires the HQ's nuke at once.
        /// </summary>
        public override void Execute()
        {
            // The null-conditional together with the type pattern skips the dispatch when there is
            // no nuke building or its Mono is null or of another type.
            if (runtimeHqModel.GetBuildingByType(Enums.BuildingType.NUKE_BUILDING)?.Mono is Entity.Buildings.NukeHqBuildingMono nuke)
                gameplaySignals.FireNuke.Dispatch(nuke);
        }
    }
}
