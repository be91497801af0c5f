using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Agents.ViewAgents.PlayerAgents;
using Runtime.Agents.ViewAgents.PlayerGroupAgents;
using Runtime.Controller.AgentControllers.PlayerAgentControllers;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Factory.Mount;
using Runtime.Factory.Pilot;
using Runtime.Factory.PlayerGroupAgent;
using Runtime.Managers;
using Runtime.Model.EntityData;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Services.Datas;
using Runtime.Signals;
using Runtime.View.Spawners.PlayerGroupSpawners;
using Runtime.View.Units.PlayerGroups;
using Runtime.View.Units.PlayerGroups.Ragdoll;
using BrunoMikoski.AnimationSequencer;
using DG.Tweening;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Detaching works only through the runtime unit model and the mount signals; no player or
    /// entity data is injected here.
    /// </summary>
    public class DetachPlayerCurrentMountCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }

        /// <summary>
        /// Parameterless override from the MVC base command.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
