using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Command that places the headquarters building sections. It reads the headquarters runtime
    /// model, the level config, the player model and the runtime level data.
    /// </summary>
    public class SetHqBuildingSectionPositionsCommand : MVCCommand
    {
        #region Injection

        /// <summary>
        /// Injected properties are set by the framework after construction, so read them in
        /// Execute, not in a constructor.
        /// </summary>
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        #endregion

        public override void Execute()
        {
        }
    }
}
