using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.ValueObject;
using Runtime.Entity.Animations;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Extensions;
using Runtime.Model.Headquarters;
using Runtime.Model.Unit;
using Runtime.Signals;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;
using Runtime.Model.Level;
using Runtime.Controller.StatsSystem;

namespace Runtime.Controller.GameplayCommands
{
    public class LifeSaverUpdaterCommand : BaseUpdaterCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private CameraSignals cameraSignals { get; set; }

        MedicTentHqBuildingMono _medicTentHqBuilding;
        List<LifeSaverUnit> _lifeSaverUnits;
        Queue<CombatUnit> _unitsThatAreMarkedForRecovery;

        Dictionary<LifeSaverUnit, Coroutine> _lifeSaverUnitRoutines;

        protected override void OnUpdate()
        {
            if (_unitsThatAreMarkedForRecovery.Count == 0) return;

            // The count is taken before the loop so the queue is walked at most once per frame;
            // units that find no free life saver stay queued for later frames.
            int unitCount = _unitsThatAreMarkedForRecovery.Count;

            for (int i = 0; i < unitCount; i++)
            {
                // Stops at the first shortage, since later entries would find no free life saver
                // either this frame.
                if (!GetFreeLifeSaver(out var lifeSaverUnit)) break;
                var deadUnit = _unitsThatAreMarkedForRecovery.Dequeue();
                FetchWoundedSoldier(lifeSaverUnit, deadUnit); // triggers a state change on that life saver
            }
        }

        /// <summary>
        /// Sets a task for the given life saver unit to find and revive the dead/wounded unit on the map
        /// </summary>
        /// <param name="lifeSaverUnit"></param>
        /// <param name="woundedSoldier"></param>
        void FetchWoundedSoldier(LifeSaverUnit lifeSaverUnit, CombatUnit woundedSoldier)
        {
            // The routine runs on the life saver's own MonoBehaviour, so it stops if that object
            // is destroyed or disabled.
            _lifeSaverUnitRoutines[lifeSaverUnit] = lifeSaverUnit.StartCoroutine(FetchWoundedRoutine(lifeSaverUnit, woundedSoldier));
        }

        void MoveAllLifeSaversToStandPos()
        {
            foreach (var lifeSaver in _lifeSaverUnits)
            {
                lifeSaver.MoveTo(_medicTentHqBuilding.GetLifeSaverStandPosition(_lifeSaverUnits.IndexOf(lifeSaver)));
            }
        }

        /// <summary>
        /// It will find life savers that are idle waiting at their stand pos and have not been assigned to a task yet.
        /// </summary>
        /// <param name="lifeSaverUnit"></param>
        /// <returns>Returns true if it has found an available life saver</returns>
        private bool GetFreeLifeSaver(out LifeSaverUnit lifeSaverUnit)
        {
            lifeSaverUnit = null;

            for (int i = 0; i < _lifeSaverUnits.Count; i++)
            {
                var curLifeSaver = _lifeSaverUnits[i];
                //this life saver can be used to fetch a wounded unit
                if (!curLifeSaver.isAssignedToTheTask && curLifeSaver.isFree)
                {
                    lifeSaverUnit = curLifeSaver;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When a player unit dies reserve a position for the given amount of time ( given life saver ? ) and
        /// then allow to use the given life saver to fetch the unit and respawn it and heal to full
        /// </summary>
        /// <param name="unitVo"></param>
        void OnUnitDied(UnitVo unitVo)
        {
            if (unitVo.faction != Faction.Player) return;
            // Life savers are never queued for revival; their bodies are cleared by the dead unit
            // manager instead.
            if (unitVo.reference is not CombatUnit combatUnit || combatUnit is LifeSaverUnit) return;
            _unitsThatAreMarkedForRecovery.Enqueue(combatUnit);
        }

        /// <summary>
        /// It must be called when section (re)loaded!
        /// </summary>
        void FindAlreadyDeadUnits()
        {
            var deadUnits = runtimeUnitModel.AllUnits.FindAll(u => u.faction == Faction.Player && u.unitStatsVo.isDead);
            foreach (var deadUnit in deadUnits)
            {
                if (deadUnit.reference is not CombatUnit combatUnit || combatUnit is LifeSaverUnit) continue;

                Debug.Log("LSDBG | Found already dead unit: " + deadUnit.id);
                _unitsThatAreMarkedForRecovery.Enqueue(combatUnit);
            }
        }

        /// <summary>
        /// It must be called when section (re)loaded!
        /// </summary>
        void FindAlreadyPresentLifeSavers()
        {
            var lifeSaverVos = runtimeUnitModel.AllUnits.FindAll(u => u.unitType == UnitType.LIFE_SAVER);

            foreach (var lifeSaverVo in lifeSaverVos)
            {
                OnLifeSaverSpawned(lifeSaverVo); // This method can be called multiple times for the same unit!
            }

            Debug.Log("LSDBG | Count of life savers loaded: " + lifeSaverVos.Count);
        }
        
        void OnLifeSaverSpawned(UnitVo unitVo)
        {
            // The Contains check keeps the list free of duplicates, because the same unit can
            // arrive both from the spawn signal and from the section load scan.
            if (unitVo.reference is LifeSaverUnit lifeSaverUnit && !_lifeSaverUnits.Contains(lifeSaverUnit))
            {
                Debug.Log("LSDBG | Found already spawned life saver: " + unitVo.id);
                _lifeSaverUnits.Add(lifeSaverUnit);
            }
        }

        void OnCombatCompleted(bool result)
        {
            if (result) MoveAllLifeSaversToStandPos(); // combat finished, move them to the stand pos
        }

        void OnSectionComplete()
        {
            // do nothing
        }

        void OnNewSectionLoaded()
        {
            // section (re)loaded, find already dead units and mark them for a revive.
            FindAlreadyPresentLifeSavers(); // no need to find and dequeue already spawned life savers! 
            FindAlreadyDeadUnits();
        }
        
        protected override void OnInit()
        {
            _lifeSaverUnits = new();
            _unitsThatAreMarkedForRecovery = new Queue<CombatUnit>();
            _lifeSaverUnitRoutines = new Dictionary<LifeSaverUnit, Coroutine>();

            // Assumes the medic tent entry exists; a null lookup result here throws during init,
            // and a tent not placed yet leaves the building null.
            _medicTentHqBuilding = runtimeHqModel.GetBuildingByType(BuildingType.MEDIC_TENT).gameObjectRef?.GetComponent<MedicTentHqBuildingMono>();

            levelSignals.OnSectionComplete.AddListener(OnSectionComplete);
            levelSignals.OnNewSectionLoaded.AddListener(OnNewSectionLoaded);
            gameplaySignals.OnUnitDied.AddListener(OnUnitDied);
            gameplaySignals.OnLifeSaverSpawned.AddListener(OnLifeSaverSpawned);
            gameplaySignals.OnCombatDone.AddListener(OnCombatCompleted);
            // The level's first section is loaded as the updater starts.
            OnNewSectionLoaded();
        }

        protected override void OnRemove()
        {
            levelSignals.OnSectionComplete.RemoveListener(OnSectionComplete);
            levelSignals.OnNewSectionLoaded.RemoveListener(OnNewSectionLoaded);
            gameplaySignals.OnUnitDied.RemoveListener(OnUnitDied);
            gameplaySignals.OnLifeSaverSpawned.RemoveListener(OnLifeSaverSpawned);
            gameplaySignals.OnCombatDone.RemoveListener(OnCombatCompleted);
        }

        private IEnumerator FetchWoundedRoutine(LifeSaverUnit lifeSaver, CombatUnit wounded)
        {
            // Set first so GetFreeLifeSaver skips this unit from the very first frame, even before
            // it starts moving.
            lifeSaver.isAssignedToTheTask = true;

            lifeSaver.isMovable = true;

            // Waits until the life saver is free and the wounded unit can move again before
            // walking out.
            while (!lifeSaver.isFree || !wounded.canMove)
            {
                yield return null;
            }

            lifeSaver.isFree = false;
            // MoveToPoint is called each frame and returns true only on arrival, so the target
            // position is re-read every frame.
            while (!lifeSaver.MoveToPoint(wounded.transform.position))
            {
                yield return null;
            }
            
            // Attaches the life saver's child object to the wounded unit for the revive animation;
            // it is detached again below.
            lifeSaver.fakeChild.SetFakeParent(wounded.transform);
            
            //wait to animation covers the bullet comes to unit and cover it.
            yield return new WaitForSeconds(0.5f);

            cameraSignals.CutToObject.Dispatch(wounded.transform);

            // Revival restores health to the maximum rather than to any partial amount.
            wounded.SetHealth(wounded.maxHealthPoint);
            
            lifeSaver.fakeChild.SetFakeParent(null);
            lifeSaver.MoveTo(_medicTentHqBuilding.GetLifeSaverStandPosition(_lifeSaverUnits.IndexOf(lifeSaver)));
            // Cleared last, so the life saver only becomes free once the revive has finished.
            lifeSaver.isAssignedToTheTask = false;
        }
    }
}
