using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.Animations.Tank
{
    public class TankMechanism : MonoBehaviour
    {
        public Transform aimAt;
        public float  turretAngularSpeed;
        [SerializeField] private Transform turret;

        public bool isAimed
        {
            get
            {
                // With no target, the turret counts as aimed.
                if (aimAt == null) return true;
                var aimTargetDir = (aimAt.position - turret.position).normalized;
                // Compares full world rotations, so roll against world up also counts toward the 1
                // degree limit.
                return Quaternion.Angle(turret.rotation, Quaternion.LookRotation(aimTargetDir)) < 1;
            }
        }

        private void Update()
        {
        }
    }
}
