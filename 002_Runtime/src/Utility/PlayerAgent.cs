using System.Collections.Generic;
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
        public static bool GetClosestFromArray(Collider[] colliders, BaseUnitMono self, out BaseUnitMono closest)
        {
            closest = null;
            var closestDistance = float.MaxValue;
            foreach (var collider in colliders)
            {
                var unit = collider ? collider.GetComponentInParent<BaseUnitMono>() : null;
                if (!unit || unit == self || unit.isDead || unit.unitVo == null || unit.unitVo.team == self.unitVo.team) continue;
                var distance = Vector3.Distance(unit.transform.position, self.transform.position);
                if (distance >= closestDistance) continue;
                closestDistance = distance;
                closest = unit;
            }

            return closest != null;
        }
    }

    public static class WaypointsPath
    {
        public static float enterWaitForSeconds = 1f;
        public static Vector3 exitPoint;

        public static float GetRandomEnterWaitForSeconds() => Random.Range(0f, enterWaitForSeconds);
        public static Vector3 GetApproximateExitPoint() => exitPoint;
    }
}
