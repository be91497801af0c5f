/*
 * Moves the player to a point two units in front of the airport building. Nothing happens if
 * either the player or the building cannot be found.
 */
#region Library Namespaces

using UnityEngine;
using UnityEngine.AI;

#endregion

#region Project Namespaces


using Runtime.Enums;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;
using Runtime.View;
#endregion
namespace Runtime.Controller.GameplayCommands
{
    public class TeleportPlayerToAirportCommand : MVCCommand
    {
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
            // The player is put just in front of the building.
            var player = runtimeUnitModel.GetPlayer()?.reference;
            var building = runtimeHqModel.GetBuildingByType(BuildingType.AIRPORT_BUILDING)?.Mono;
            // Both lookups use null-conditional access, so a missing player or airport ends the
            // command without moving anything.
            if (player == null || building == null) return;
            // For example, an airport at (10, 0, 5) facing +Z puts the player at (10, 0, 7).
            player.transform.position = building.transform.position + building.transform.forward * 2f;
        }
    }
}
