using System;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class UnitVo : BaseGameEntityVo
    {
        public UnitType unitType;
        public UnitStatsVo unitStatsVo;
        public WeaponType weaponType;

        public bool markedAsInjured;

        /// <summary>
        /// Inspector headers only group fields; they do not change behaviour.
        /// </summary>
        [Header("Only for cluster manager")] public bool isCombatUnit;

        [Header("Only for cluster manager")]
        public bool canBeTargeted;

        public bool shouldBeConsideredInCluster;
        public bool canEngageNonThreatUnits;

        public bool isLeaderEffect;
        public bool isFieldUnit;
        /// <summary>
        /// The stack the unit stands in, set by IUnitStackModel.AddUnitStack.
        /// </summary>
        public string stackId;

        public bool IsValid() => !string.IsNullOrEmpty(id);
        [NonSerialized] public Runtime.Model.Runner.UnitState UnitState;
        /// <summary>
        /// Team 0 is the player's side.
        /// </summary>
        public Faction faction => team == 0 ? Faction.Player : Faction.Enemy;
        /// <summary>
        /// Seconds a deployed unit stays on the field.
        /// </summary>
        public float lifeTime;
        /// <summary>
        /// The transform of the unit's object, and the tween its death plays.
        /// </summary>
        public Transform RuntimeTransform => gameObjectRef ? gameObjectRef.transform : null;
        [NonSerialized] public DG.Tweening.Tween DeathSequence;

        public void AddLifeTime(float seconds) => lifeTime += seconds;
        /// <summary>
        /// The unit's entity on its game object, null while the unit has none.
        /// </summary>
        public Runtime.Entity.Units.BaseUnitMono reference => gameObjectRef ? gameObjectRef.GetComponent<Runtime.Entity.Units.BaseUnitMono>() : null;

        /// <summary>
        /// Threat status comes only from these hard-coded ids; any id containing "VehicleGun"
        /// matches, the others must match exactly.
        /// </summary>
        public bool isConsideredThreat =>
            id.Equals("BuildingA0") ||
            id.Equals("E0") ||
            id.Equals("MTF0") ||
            id.Contains("VehicleGun") ||
            id.Equals("SeniorUnitGun");
    }
}
