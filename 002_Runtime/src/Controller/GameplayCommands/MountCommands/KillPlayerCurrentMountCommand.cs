using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

namespace Runtime.Controller.GameplayCommands.MountCommands
{
    /// <summary>
    /// The UnitVo passed at dispatch selects which unit's mount is killed, so every dispatch of
    /// this command must supply one.
    /// </summary>
    public class KillPlayerCurrentMountCommand : MVCCommand<UnitVo>
    {
        #region Injected Properties

        [Inject] private MountSignals mountSignals { get; set; }
        /// <summary>
        /// The headquarters runtime model is injected here but not read.
        /// </summary>
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }

        #endregion

        public override void Execute(UnitVo unitVo)
        {
            // The mount of the unit that died is lost with it.
            var player = unitVo.reference as Entity.Units.PlayerSoldier;
            var mount = player?.currentMount;
            if (mount == null) return;
            // The death cleared the mount's rider (PlayDieAnimation): he is handed back for the mount to let him off.
            mount.riderSoldier = player;
            mount.DetachCurrentDriver();
            player.currentMount = null;
            mountSignals.OnMountKilled.Dispatch(mount);
        }
    }
}
