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
using Runtime.Services.PoolService;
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
