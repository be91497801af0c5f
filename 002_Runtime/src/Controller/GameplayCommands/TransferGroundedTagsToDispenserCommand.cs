/*
 * Moves each dog tag lying on the ground into the dispenser's currency list, adding one unit per
 * tag, grouped by currency type. It then empties the grounded tag store and signals listeners to
 * clear the tags.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using UnityEngine;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Headquarters;
using Runtime.Signals;
using Runtime.Model.Player;
using DG.Tweening;
using Runtime.View;



namespace Runtime.Controller.GameplayCommands
{
    public class TransferGroundedTagsToDispenserCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
    {
        #region Inject Properties

        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private IRuntimeLevelDataModel runtimeLevelDataModel{ get; set; }
        [Inject]
        private GameplaySignals gameplaySignals { get; set; }

        #endregion
        
        public override void Execute()
        {
            // Every tag left on the ground goes into the dispenser, and the ground is cleared.
            var dispenser = runtimeHqModel.GetBuildingByType(BuildingType.DISPENSER);
            // Without a dispenser the method returns before clearing, so grounded tags stay where
            // they are.
            if (dispenser == null) return;
            foreach (var groundedTag in runtimeLevelDataModel.groundedDogTags.GetAllGroundedDogTags())
            {
                var held = dispenser.currencyVo.currencies.Find(item => item.currencyType == groundedTag.currencyType);
                // A currency type the dispenser has not held yet gets a new entry, which starts at
                // its default amount. For example, three tags of one type and one of another, with
                // no existing entries, end as amounts 3 and 1.
                if (held == null) dispenser.currencyVo.currencies.Add(held = new Data.ValueObject.Wrapper.CurrencyItemVo { currencyType = groundedTag.currencyType });
                held.amount++;
            }

            // Clearing happens only after every tag has been counted. The clear signal follows the
            // data reset.
            runtimeLevelDataModel.groundedDogTags.ClearAll();
            gameplaySignals.ClearAllGroundedTags.Dispatch();
        }

    }
}
