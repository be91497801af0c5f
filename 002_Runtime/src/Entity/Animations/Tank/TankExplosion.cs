/*
 * Turns a tank into loose physics pieces on demand and can put them back to rest. Explode hands
 * every piece to the physics engine with a radial impulse and starts the explosion particles.
 * ResetRigidbodies freezes the pieces again.
 */
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Extensions;
using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.Animations.Tank
{
    public class TankExplosion : MonoBehaviour
    {
        [SerializeField] private Rigidbody[] pieces;
        [SerializeField] private ParticleSystem[] explosionParticles;
        [SerializeField] private TransformVo[] cachedPiecePositions;
        public Transform aimAt;

        
        private void AutoFind()
        {
            ResetRigidbodies();
        }

        /// <summary>
        /// Makes each piece dynamic before pushing it, because AddExplosionForce has no effect on a
        /// kinematic body; upWards lifts the apparent centre so pieces are thrown upward.
        /// </summary>
        public void Explode(float force, Vector3 explosionCenter, float radius, float upWards)
        {
            foreach (var piece in pieces)
            {
                piece.useGravity = true;
                piece.isKinematic = false;
                piece.AddExplosionForce(force, explosionCenter, radius, upWards, ForceMode.Impulse);
            }
            // Play(true) also starts any child particle systems.
            explosionParticles.ForEach(system => system.Play(true));
        }

        /// <summary>
        /// Kinematic bodies without gravity stay wherever their transforms are placed.
        /// </summary>
        public void ResetRigidbodies()
        {
            foreach (var piece in pieces)
            {
                piece.useGravity = false;
                piece.isKinematic = true;
            }
        }

    }
}
