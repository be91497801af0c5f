/*
 * Sets the player's current mount from the injected building, but only when that building is a
 * mount building that holds a mount.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Player;
using MVC.Base.Runtime.Concrete.Controller;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class UpdatePlayerMountCommand : MVCCommand
    {
        [Inject] private HqBuildingVo hqBuildingVo { get; set; }
        [Inject] private IPlayerModel playerModel { get; set; }
        /// <summary>
        /// Any other building, or a mount building without a mount, leaves the player's existing
        /// mount untouched.
        /// </summary>
        public override void Execute()
        {
            // The player rides the mount the mount building holds at its level.
            if (hqBuildingVo is Data.ValueObject.Wrapper.MountBuildingVo { isMountPresent: true } mountBuildingVo)
                playerModel.currentMount = mountBuildingVo.GetClampedMountForCurrentBuildingLevel();
        }
    }
}
