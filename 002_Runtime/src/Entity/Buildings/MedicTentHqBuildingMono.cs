/*
 * Tracks a medic tent's wounded-soldier slots and places soldiers on stretchers whose set depends
 * on the building level. The serialized value object holds the level, the soldier list and the
 * cap. The count text and the stretcher objects are refreshed from it when the value object is
 * set, and the stretchers are refreshed again on each update.
 */
using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker;
using Runtime.Enums;
using Runtime.Manager;
using Shapes;
using SignalSystem;
using TMPro;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class MedicTentHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] public Transform                            entrancePoint;
        [SerializeField] public Transform                            lifeSaverSpawnPos;
        [SerializeField] private List<StretchersLevelMap>            stretchersLevelMaps;
        [SerializeField] public  MedicTentVo                         medicTentVo;
        [SerializeField] private TextMeshPro                         woundedSoldiersText;
        public                   int                                 pendingCount;
        public TextMeshPro ProductionRemainingCountText => woundedSoldiersText;

        
        public override HqBuildingVo hqBuildingVo
        {
            get => medicTentVo;
            protected set => medicTentVo = value as MedicTentVo;
        }
        /// <summary>
        /// Free slots are the cap minus the soldiers held; with a cap of 6 and 4 soldiers it gives
        /// 2.
        /// </summary>
        public          int          availableSlotCount => medicTentVo.maxWoundSoldierCount - medicTentVo.woundedSoldierList.Count;

        [Serializable]
        private struct StretchersLevelMap
        {
            public Transform[] stretchersRoot;
        }

        public void UpdateWoundedSoldiersText()
        {
            if (woundedSoldiersText != null)
            {
                // Shows held over cap, e.g. "4/6"; the null check lets a tent with no text object
                // skip this.
                woundedSoldiersText.text = medicTentVo.woundedSoldierList.Count + "/" + medicTentVo.maxWoundSoldierCount;
            }
        }

        public Vector3 GetWoundedSoldierPosition(int index)
        {
            // Levels are 0-based, so level 0 reads map entry 0; index must be below that level's
            // stretcher count or the array lookup throws.
            var levelRootTransform = stretchersLevelMaps[medicTentVo.buildingStatsVo.buildingLevel].stretchersRoot[index];
            return levelRootTransform.position;
        }

        /// <summary>
        /// Uses the same level-indexed stretcher lookup as the position method, so the same index
        /// bounds apply.
        /// </summary>
        public Quaternion GetWoundedSoldierRotation(int index)
        {
            var levelRootTransform = stretchersLevelMaps[medicTentVo.buildingStatsVo.buildingLevel].stretchersRoot[index];
            return levelRootTransform.rotation;
        }

        public Vector3 GetLifeSaverStandPosition(int i)
        {
            return lifeSaverSpawnPos.position;
        }

        /// <summary>
        /// Finds the map entry whose index equals the building level, hides the stretcher parents
        /// of the level just below it and shows its own; a level past the end of the map changes
        /// nothing.
        /// </summary>
        void EnableStretchersForCurrentLevel()
        {
            for (int i = 0; i < stretchersLevelMaps.Count; i++)
            {
                var selectedStretchers = stretchersLevelMaps[i].stretchersRoot;
                if (i == medicTentVo.buildingStatsVo.buildingLevel)
                {
                    if (i > 0)
                    {
                        Array.ForEach(stretchersLevelMaps[i -1].stretchersRoot, stretcherRoot => stretcherRoot.parent.gameObject.SetActive(false));
                    }
                    
                    Array.ForEach(selectedStretchers, stretcherRoot => stretcherRoot.parent.gameObject.SetActive(true));
                    return;
                }
            }
        }
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            base.OnUnitVoSet(baseGameEntityVo);
            
            EnableStretchersForCurrentLevel();

            // Only the initial set refreshes the count text; OnUnitVoUpdated redraws the
            // stretchers alone.
            UpdateWoundedSoldiersText();
        }

        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
            
            EnableStretchersForCurrentLevel();
        }
    }
}
