/*
 * Spawns the mount type stored in the player model at the player's position and seats the player
 * on it. It clones entity data for the matching pool key, adds the unit and announces it, then
 * links driver and mount both ways and dispatches OnAttachCurrentPlayerMount.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.EntityData;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using DG.Tweening;
using UnityEngine;
using Runtime.Managers;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    public class AttachPlayerCurrentMountCommand : MVCCommand
    {
        #region Injected Properties

        [Inject] private IPlayerModel playerModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IEntityDataModel entityDataModel { get; set; }
        
        [Inject] private MountSignals mountSignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }

        #endregion

        public override void Execute()
        {
            // The player mounts the kind of mount the player model holds, made from its entity data.
            var player = runtimeUnitModel.GetPlayer()?.reference as Entity.Units.PlayerSoldier;
            // Nothing spawns without a stored mount type and a player soldier, or while the player
            // already rides something.
            if (playerModel.currentMount == MountType.NONE || player == null || player.currentMount != null) return;
            // NONE has already returned here. Any type other than the four listed maps to the
            // plane key.
            var poolKey = playerModel.currentMount switch
            {
                MountType.HORSE => PoolKey.Mount_Horse_1,
                MountType.MOTORCYCLE => PoolKey.Mount_Motorcycle_1,
                MountType.JEEP => PoolKey.Mount_Jeep_1,
                MountType.MOTORCYCLE_SINGLE => PoolKey.Mount_MotorcycleSingle_1,
                _ => PoolKey.Mount_Plane_1
            };
            var mountVo = ((UnitVo)entityDataModel.GetDataFor(poolKey)).CloneNewInstance();
            mountVo.poolKey = poolKey;
            // Only the position is set here. No rotation is cached, unlike the airport plane.
            mountVo.cachedPosition = player.transform.position;
            runtimeUnitModel.AddUnit(mountVo);
            modelSignals.OnUnitAdded.Dispatch(mountVo);
            // If the added unit's reference is not a BaseMount, the command stops without linking
            // the player.
            if (mountVo.reference is not Entity.Mounts.BaseMount mount) return;
            mount.AttachDriver(player);
            player.currentMount = mount;
            mountSignals.OnAttachCurrentPlayerMount.Dispatch(mount);
        }
    }
}
