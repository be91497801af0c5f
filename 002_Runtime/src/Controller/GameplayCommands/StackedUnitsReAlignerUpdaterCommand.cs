using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Mechanics;
using Runtime.Model.Headquarters;
using UnityEngine;
using UnityEngine.AI;
using Runtime.View;
using Runtime.Controller.GameplayCommands.BuildingCommands;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Every half second, sends stacked units back to their stand points. It also drops stacks
    /// whose units all have no view.
    /// </summary>
    public class StackedUnitsReAlignerUpdaterCommand : BaseUpdaterCommand
    {
        [Inject]
        private IUnitStackModel unitStackModel { get; set; }
        
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }

        [Inject]
        private Runtime.Signals.GameplaySignals gameplaySignals { get; set; }

        private float _lastCheckTime;
        private bool _isInCombat;

        protected override void OnInit()
        {
            // Units that charged stay on the field until the combat is done.
            gameplaySignals.OnCombatStarted.AddListener(OnCombatStarted);
            gameplaySignals.OnCombatDone.AddListener(OnCombatDone);
        }

        protected override void OnRemove()
        {
            gameplaySignals.OnCombatStarted.RemoveListener(OnCombatStarted);
            gameplaySignals.OnCombatDone.RemoveListener(OnCombatDone);
        }

        private void OnCombatStarted() => _isInCombat = true;

        private void OnCombatDone(bool _) => _isInCombat = false;

        protected override void OnUpdate()
        {
            // Limits the realign to at most once per 0.5 seconds of game time.
            if (_isInCombat || Time.time < _lastCheckTime) return;
            
            _lastCheckTime = Time.time + 0.5f;
            
            // An empty dictionary skips the realign.
            if (unitStackModel.GetAllUnits().Count <= 0) return;

            ReAlign();
        }

        private void ReAlign()
        {
            // Keys are collected here and removed after the loop, because removing entries while
            // enumerating the dictionary would throw.
            var nullKeys = new List<string>();
            
            foreach (var keyValuePair in unitStackModel.GetAllUnits())
            {
                var unitVoList = keyValuePair.Value;
                
                // If every unit in a stack has lost its view, the stack is queued for removal and
                // not realigned. A stack's id is its building's id.
                var building = runtimeHqModel.GetBuildingById(keyValuePair.Key)?.gameObjectRef;
                if (unitVoList.All(x => x.gameObjectRef == null) || building == null)
                {
                    nullKeys.Add(keyValuePair.Key);
                    continue;
                }
                
                foreach (var unitVo in unitVoList)
                {
                    if (unitVo.gameObjectRef == null) continue;
                    // A unit on an errand (fetching ammo) is left to it.
                    if (unitVo.UnitState == Runtime.Model.Runner.UnitState.Busy) continue;
                    
                    // The unit is sent back to its stand point in its stack.
                    unitVo.MoveToStandPoint(unitStackModel, runtimeHqModel);
                }
            }

            foreach (var nullKey in nullKeys)
            {
                unitStackModel.GetAllUnits().Remove(nullKey);
            }
        }
    }
}
