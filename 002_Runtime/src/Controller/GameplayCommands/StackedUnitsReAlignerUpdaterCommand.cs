using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.ScriptableObjects;
using Runtime.Model.Mechanics;
using Runtime.View;
using Runtime.Model.Headquarters;
using UnityEngine;
using UnityEngine.AI;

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

        private float _lastCheckTime;

        protected override void OnUpdate()
        {
            // Limits the realign to at most once per 0.5 seconds of game time.
            if (Time.time < _lastCheckTime) return;
            
            _lastCheckTime = Time.time + 0.5f;
            
            // An empty dictionary skips the realign.
            if (unitStackModel.StackedUnitsDictionary.Count <= 0) return;

            ReAlign();
        }

        private void ReAlign()
        {
            // Keys are collected here and removed after the loop, because removing entries while
            // enumerating the dictionary would throw.
            var nullKeys = new List<string>();
            
            foreach (var keyValuePair in unitStackModel.StackedUnitsDictionary)
            {
                var unitVoList = keyValuePair.Value;
                
                // If every unit in a stack has lost its animator, the stack is queued for removal
                // and not realigned.
                if (unitVoList.All(x => x.animator == null))
                {
                    nullKeys.Add(keyValuePair.Key);
                    continue;
                }
                
                foreach (var unitVo in unitVoList)
                {
                    if (unitVo.animator == null) continue;
                    
                    // The unit sits 1.5 units ahead of the building along its forward and 1 unit
                    // up. For example, a building at (0,0,0) facing +Z puts the unit at (0,1,1.5).
                    unitVo.animatorView.transform.position = 
                        unitVo.breakableVo.transform.position + 
                        unitVo.breakableVo.transform.forward * 1.5f + Vector3.up;
                    
                    unitVo.animatorView.transform.rotation = 
                        unitVo.breakableVo.transform.rotation;
                }
            }

            foreach (var nullKey in nullKeys)
            {
                // Removes the building entries that share the GameObject name of the stack's first
                // breakable, in the list keyed by that breakable's t.
                runtimeHqModel.RuntimeBuildingDataStack[unitStackModel.StackedUnitsDictionary[nullKey][0]
                    .breakableVo.t].RemoveAll(x => 
                    x.gameObject.name == unitStackModel.StackedUnitsDictionary[nullKey][0].breakableVo
                        .gameObject.name);
                // Removed only after its building entries are cleared, because the line above
                // reads this entry.
                unitStackModel.StackedUnitsDictionary.Remove(nullKey);
            }
        }
    }
}
