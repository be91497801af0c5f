/*
 * Small holders of shared state, each reached through a static instance or static fields. They
 * record what units and controllers report: weapons returned, shields started, mines, health level
 * and revival, and waypoint timing. SpatialHashGridSystem is the only part with logic of its own.
 * It scans a sequence of units and keeps the nearest one within range that is alive, is not the
 * caller, and is on another team.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Entity.Mounts;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Utility
{
    /// <summary>
    /// The player's state as the units see it.
    /// </summary>
    public class PlayerAgent
    {
        public static PlayerAgent current = new PlayerAgent();

        public AgentWeaponController weaponController = new AgentWeaponController();
        public AgentSoldier playerSoldier = new AgentSoldier();
        /// <summary>
        /// The player's haptics setting.
        /// </summary>
        public bool hapticEnabled = true;

        public class AgentWeaponController
        {
            public bool weaponsReturned;

            public void ReturnWeaponToTheMemoryPoolAll() => weaponsReturned = true;
        }

        public class AgentSoldier
        {
            public bool IsOperating = true;
            public bool isFieldUnit;
        }
    }

    public class ShieldController
    {
        public static ShieldController instance = new ShieldController();
        public static bool DidShieldsStarted;

        public void StartAbsoluteCombat(BaseMount mount) => DidShieldsStarted = true;
    }

    public class WinLoseController
    {
        public static WinLoseController instance = new WinLoseController();

        public List<MineUnit> mines = new List<MineUnit>();
    }

    public class PlayerHealthDamageController
    {
        public static PlayerHealthDamageController instance = new PlayerHealthDamageController();

        public int level;
        public bool isRevived;

        public void SetValuesByLevel(int unitLevel, bool revive)
        {
            level = unitLevel;
            isRevived = revive;
        }
    }

    public static class SpatialHashGridSystem
    {
        /// <summary>
        /// Closest living enemy unit among the colliders.
        /// </summary>
        public static bool GetClosestFromArray(Collider[] colliders, BaseUnitMono self, out BaseUnitMono closest) =>
            GetClosest(colliders.Select(collider => collider ? collider.GetComponentInParent<BaseUnitMono>() : null), self,
                self.transform.position, float.MaxValue, out closest);

        /// <summary>
        /// Closest living unit within range of the point that is not self nor on self's team.
        /// </summary>
        public static bool GetClosest(IEnumerable<BaseUnitMono> units, BaseUnitMono self, Vector3 point, float range, out BaseUnitMono closest)
        {
            // closest starts null, so an empty sequence, or one where every unit is filtered out,
            // returns false.
            closest = null;
            foreach (var unit in units)
            {
                // This skips null or destroyed units, self, dead units, units without a unitVo,
                // and teammates. The team test is dropped when self or its unitVo is missing, and
                // then every other living unit counts.
                if (!unit || unit == self || unit.isDead || unit.unitVo == null || (self && self.unitVo != null && unit.unitVo.team == self.unitVo.team)) continue;
                var distance = Vector3.Distance(unit.transform.position, point);
                if (distance > range) continue;
                // Each accepted unit lowers range to its own distance, so later units must be at
                // least as near. With range 10 and units at 6, then 8, then 6, the first is kept,
                // 8 is rejected, and the second 6 replaces the first, because only a strictly
                // greater distance is skipped.
                range = distance;
                closest = unit;
            }

            return closest != null;
        }
    }

    public static class WaypointsPath
    {
        public static float enterWaitForSeconds = 1f;
        public static Vector3 exitPoint;

        /// <summary>
        /// Picks a float between zero and enterWaitForSeconds, so each caller waits a different
        /// share of that maximum.
        /// </summary>
        public static float GetRandomEnterWaitForSeconds() => Random.Range(0f, enterWaitForSeconds);
        public static Vector3 GetApproximateExitPoint() => exitPoint;
    }
}
