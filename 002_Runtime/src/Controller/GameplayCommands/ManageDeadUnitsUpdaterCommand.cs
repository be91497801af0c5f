/*
 * Removes dead player life-saver units from the unit model once they have been dead for
 * UnitConstants.aliveTimeInSecond. OnUnitDied queues each such death with its time, and OnUpdate
 * checks only the queue head, so it removes at most one unit per update, in death order.
 * Completing a section clears the queue, and any pending removals are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Level;
using Runtime.Model.Unit;
using Runtime.Signals;
using Sirenix.OdinInspector;
using UnityEngine;
using Runtime.Controller.StatsSystem;

namespace Runtime.Controller.GameplayCommands
{
    public class ManageDeadUnitsUpdaterCommand : BaseUpdaterCommand
    {
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }

        [Inject] private GameplaySignals gameplaySignals { get; set; }

        [Inject] private IRuntimeLevelDataModel runtimeLevelData { get; set; }

        readonly Queue<DeadUnitContainer> _unitsWaitingToBeRemoved = new();

        protected override void OnInit()
        {
            levelSignals.OnSectionComplete.AddListener(OnSectionCompleted);
            gameplaySignals.OnUnitDied.AddListener(OnUnitDied);
        }

        protected override void OnRemove()
        {
            levelSignals.OnSectionComplete.RemoveListener(OnSectionCompleted);
            gameplaySignals.OnUnitDied.RemoveListener(OnUnitDied);
        }

        void OnSectionCompleted()
        {
            _unitsWaitingToBeRemoved.Clear();
        }

        void OnUnitDied(UnitVo unitVo)
        {
            if (unitVo.faction != Faction.Player) return;
            // Only life savers are removed here; other player combat units are left in the model,
            // where LifeSaverUpdaterCommand queues them for revival.
            if (unitVo.reference is not LifeSaverUnit) return;

            _unitsWaitingToBeRemoved.Enqueue(new DeadUnitContainer()
            {
                deadUnit = unitVo,
                deathTime = Time.time
            });
        }

      
        protected override void OnUpdate()
        {
            // Entries are enqueued in death order, so if the head is not yet due, no later entry
            // is either. For example, a head that died at 10s with a constant of 3 is removed on
            // the first update at or after 13s.
            if (_unitsWaitingToBeRemoved.Count == 0 || Time.time - _unitsWaitingToBeRemoved.Peek().deathTime < UnitConstants.aliveTimeInSecond) return;

            runtimeUnitModel.RemoveUnit(_unitsWaitingToBeRemoved.Dequeue().deadUnit);
        }

        struct DeadUnitContainer
        {
            public UnitVo deadUnit;
            public float deathTime;

            public override bool Equals(object obj)
            {
                // Equality compares only the dead unit's id; death time is ignored.
                return ((DeadUnitContainer)obj).deadUnit.id == deadUnit.id;
            }
        }
    }
}
