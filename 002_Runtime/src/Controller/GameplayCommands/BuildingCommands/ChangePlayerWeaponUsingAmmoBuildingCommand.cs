using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class ChangePlayerWeaponUsingAmmoBuildingCommand : MVCCommand
    {
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private IRuntimeUnitModel runtimeUnitModel { get; set; }

        public override void Execute()
        {
            // Takes the first ammo pack entry only; a headquarters without one has nothing to change.
            HqBuildingVo hqBuildingVo = runtimeHqModel.AllHqBuildings.FirstOrDefault(vo =>
            {
                return vo is AmmoBuildingVo;
            });
            
            AmmoBuildingVo ammoBuildingVo = hqBuildingVo as AmmoBuildingVo;
            if (ammoBuildingVo == null) return;
            
            // Looks up AmmoHqBuildingMono on the same object as the model, not its children or
            // parents.
            runtimeUnitModel.runtimeUnitData.playerWeaponBuilding = ammoBuildingVo.gameObjectRef.GetComponent<AmmoHqBuildingMono>();

            // The player takes up the weapon of the building's level, and fires its projectile.
            var player = runtimeUnitModel.GetPlayer();
            player.weaponType = runtimeUnitModel.runtimeUnitData.playerWeaponBuilding.playerWeaponPerLevel[ammoBuildingVo.HqLevel];
            ((Entity.Units.CombatUnit)player.reference).weaponController.EnableWeapon(player.weaponType);
        }
    }
}
