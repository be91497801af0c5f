/*
 * Handles a wrecked vehicle. It schedules its own despawn a few frames after spawning and, when
 * enabled, sets off an explosive blast on impacts.
 */
using System.Collections;
using Runtime.Extensions;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Entity.Animations.Vehicles
{
    public class DestroyedVehicle : MonoBehaviour
    {
        [SerializeField] public Rigidbody rb;
        [SerializeField] private ParticleSystem contactParticle;
        public float autoKillAfter;
        public bool    damageOnContact;
        public LayerMask damageLayer;
        public float damageRadius;
        public int   damageAmount;

        /// <summary>
        /// Waits ten frames, then passes autoKillAfter to the DespawnTimer extension.
        /// </summary>
        private IEnumerator Start()
        {
            for (int i = 0; i < 10; i++)
            {
                yield return null;
            }

            this.DespawnTimer(autoKillAfter);
        }

        private void OnCollisionEnter(Collision other)
        {
            if (!damageOnContact) return;
            if (contactParticle != null) contactParticle.Play();
            // Adds the struck object's layer to damageLayer for the blast; hitting layer 8 adds
            // bit 256. Every collision fires this while damageOnContact is set.
            ScenePoolManager.Instance.SpawnExplosiveWithSound(damageRadius, transform, damageAmount, (1 << other.gameObject.layer) | damageLayer);
        }
    }
}
