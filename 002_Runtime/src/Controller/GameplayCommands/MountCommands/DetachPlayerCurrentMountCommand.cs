/*
 * Takes the player off the current mount, clears the link on both sides and announces the mount.
 * The mount is neither removed from the unit model nor pooled here.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.EntityData;
using Runtime.Model.Player;
using Runtime.Model.Unit;
using Runtime.Signals;
using DG.Tweening;
using Runtime.Managers;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    public class DetachPlayerCurrentMountCommand : MVCCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }

        public override void Execute()
        {
            var player = runtimeUnitModel.GetPlayer()?.reference as Entity.Units.PlayerSoldier;
            var mount = player?.currentMount;
            // With no player or no mount, nothing is detached and no signal is sent.
            if (mount == null) return;
            mount.DetachCurrentDriver();
            player.currentMount = null;
            mountSignals.OnDetachCurrentPlayerMount.Dispatch(mount);
        }
    }
}
