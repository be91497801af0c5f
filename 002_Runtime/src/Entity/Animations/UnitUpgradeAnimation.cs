/*
 * Plays the assigned particle system as a unit's upgrade effect.
 */
using DG.Tweening;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class UnitUpgradeAnimation : MonoBehaviour, IUpgradeAnimation
    {
        [SerializeField] private ParticleSystem _particleSystem;
        public void Play()
        {
            _particleSystem.Play();
        }
    }
}
