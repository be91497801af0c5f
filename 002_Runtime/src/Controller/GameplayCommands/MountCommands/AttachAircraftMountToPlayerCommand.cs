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
using Runtime.Model.Stats.StatsOperationHandler;
using Runtime.Model.Unit;
using Runtime.Repositories.Addressable;
using Runtime.Services.Datas;
using Runtime.Signals;
using Runtime.View.Spawners.PlayerGroupSpawners;
using Runtime.View.Units.PlayerGroups;
using Runtime.View.Units.PlayerGroups.Ragdoll;
using BrunoMikoski.AnimationSequencer;
using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Services.PoolService;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// Command run through the MVC base; its dependencies come only through the injected properties
    /// below, not through a constructor.
    /// </summary>
    public class AttachAircraftMountToPlayerCommand:MVCCommand
    {
        /// <summary>
        /// Injected properties are assigned by the container, so they are only usable once the
        /// command runs, not while it is being constructed.
        /// </summary>
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }
        /// <summary>
        /// Written with its full namespace so it is never confused with another ScreenSignals type.
        /// </summary>
        [Inject] private MVC.Base.Runtime.Signals.ScreenSignals screenSignals { get; set; }
        
        public override void Execute()
        {
        }
    }
}
