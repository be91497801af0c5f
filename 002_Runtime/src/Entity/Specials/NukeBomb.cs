using Cinemachine;
using UnityEngine;

namespace Runtime.Entity.Specials {
    /// <summary>
    /// Holds the nuke's dedicated camera and the radius of its blast.
    /// </summary>
    public class NukeBomb : MonoBehaviour{
        public CinemachineVirtualCamera bombCamera;
        public float nukeRadius;

        /// <summary>
        /// The blast kills every enemy unit within nukeRadius of the explosion; the bomb is spent
        /// once it has gone off.
        /// </summary>
        public void Explode()
        {
            var center = GetComponentInChildren<NukeBombExplosion>(true).transform.position;
            foreach (var unit in FindObjectsOfType<Units.BaseUnitMono>())
                if (unit.unitVo?.faction == Enums.Faction.Enemy && Vector3.Distance(unit.transform.position, center) <= nukeRadius)
                    unit.TakeDamage(unit.currentHealthPoints);
            gameObject.SetActive(false);
        }
    }
}
