/*
 * Places every HQ building around the start of the section in play: the level is looked up by the
 * player's current level index (cycled through the configured levels), its start position for the
 * runtime section index becomes the origin, and each building's cached position is set to that
 * origin plus its default offset.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
    public class SetHqBuildingSectionPositionsCommand : MVCCommand
    {
        #region Injection

        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private ILevelConfigDataModel levelConfigDataModel { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        #endregion

        /// <summary>
        /// Each building keeps its offset from the HQ origin, which is the start of the section in play.
        /// </summary>
        public override void Execute()
        {
            var origin = (Vector3)levelConfigDataModel.GetLevelCycled(playerModel.currentLevelIndex)
                .sectionStartPositions[runtimeLevelDataModel.runtimeLevelDataVo.currentSectionIndex];
            var offsets = runtimeHqModel.defaultHqBuildingsOffsetFromOrigin;
            // Buildings whose id has no offset entry keep their previous cached position.
            foreach (var hqBuildingVo in runtimeHqModel.AllHqBuildings)
                if (offsets.TryGetValue(hqBuildingVo.id, out var offset)) hqBuildingVo.cachedPosition = origin + offset;
        }
    }
}
