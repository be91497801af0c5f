using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    /// <summary>
    /// Upgrades the given headquarters building; the bool argument says whether to dispatch the
    /// next-level-updated signal.
    /// </summary>
    public class UpgradeHqBuildingCommand : MVCCommand<HqBuildingVo, bool>
    {
        [Inject] private ModelSignals modelSignals { get; set; }
        public override void Execute(HqBuildingVo hqBuildingVo, bool dispatchNextLevelUpdated)
        {
        }
    }
}
