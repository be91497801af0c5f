/*
 * Moves a truck with a DOTween move and switches its sound between an idle and a moving clip,
 * depending on whether its position changed since the previous frame.
 */
using DG.Tweening;
using Runtime.Data.UnityObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class CargoTruck : MonoBehaviour
    {
        [SerializeField] private AudioSource audioSource;
        [SerializeField] private CD_SoundList soundList;
        [SerializeField] private SoundType idleSound;
        [SerializeField] private SoundType movingSound;
        private AudioClip _idleClip;
        private AudioClip _movingClip;
        private Vector3 _prevPosition;

        public float CargoTruckMoveAnimationDuration = 2f;

        /// <summary>
        /// Drives the truck from one point to the other over CargoTruckMoveAnimationDuration; a
        /// missing point is skipped.
        /// </summary>
        public void StartMoving(Transform from, Transform to, bool loop, GameObject owner, GameObject context)
        {
            if (from) transform.position = from.position;
            if (to) transform.DOMove(to.position, CargoTruckMoveAnimationDuration);
        }

        private void Awake()
        {
            // Clips are looked up by the enum value's name, so each SoundType must match a name in
            // the sound list.
            _idleClip = soundList.GetSound(idleSound.ToString());
            _movingClip = soundList.GetSound(movingSound.ToString());
        }

        /// <summary>
        /// Resets the reference point so that a position change made while disabled is not heard as
        /// movement.
        /// </summary>
        private void OnEnable() => _prevPosition = transform.position;

        private void Update()
        {
            var clip = transform.position != _prevPosition ? _movingClip : _idleClip;
            _prevPosition = transform.position;
            // Assigning and playing only when the clip changes keeps the current clip running
            // instead of restarting it every frame.
            if (audioSource.clip == clip) return;
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
