using Runtime.Data.ValueObject;
using Runtime.Game.Managers.Config;
using Runtime.Game.Scene.RuntimeScene;
using Runtime.Managers.Level.Unlock;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.Unlock;
using Runtime.Signals;
using Runtime.UI.Panel;
using UnityEngine;
using MVC.Base.Runtime.Concrete.Controller;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command that currently has no effect: Execute is empty, so none of the injected models are
    /// read or changed when it runs.
    /// </summary>
    public class LoadHeadQuartersFromConfig : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IHqPriceConfigModel hqPriceConfigModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        [Inject] private IBuildingUnlockHistoryModel buildingUnlockHistoryModel { get; set; }
        [Inject] private IHqUnlockConfigModel hqUnlockConfigModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private  ILevelConfigDataModel levelConfigDataModel { get; set; }
        
        /// <summary>
        /// Intentionally empty; dispatching this command leaves headquarters state as it was.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
