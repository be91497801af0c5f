using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Model.Mechanics;
using Runtime.Model.Headquarters;
using UnityEngine;
using UnityEngine.AI;
using Runtime.View;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// Every half second, puts stacked units back in front of their buildings. It also drops stacks
    /// whose units all have no animator.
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
                    
                    // The unit sits 1.5 units ahead of the building along its forward and 1 unit
                    // up. For example, a building at (0,0,0) facing +Z puts the unit at (0,1,1.5).
                    unitVo.gameObjectRef.transform.position = 
                        building.transform.position + 
                        building.transform.forward * 1.5f + Vector3.up;
                    
                    unitVo.gameObjectRef.transform.rotation = 
                        building.transform.rotation;
                }
            }

            foreach (var nullKey in nullKeys)
            {
                unitStackModel.GetAllUnits().Remove(nullKey);
            }
        }
    }
}
