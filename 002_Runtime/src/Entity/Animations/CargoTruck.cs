using DG.Tweening;
using Runtime.Data.UnityObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Switches the truck's engine sound between an idle clip and a moving clip.
    /// </summary>
    public class CargoTruck : MonoBehaviour
    {
        // Fields
        [SerializeField] private AudioSource audioSource; // 0x18
        /// <summary>
        /// Idle and moving clips are looked up in this list by their SoundType.
        /// </summary>
        [SerializeField] private CD_SoundList soundList; // 0x20
        [SerializeField] private SoundType idleSound; // 0x28
        [SerializeField] private SoundType movingSound; // 0x2C
        private AudioClip _idleClip; // 0x30
        private AudioClip _movingClip; // 0x38
        /// <summary>
        /// Position from the previous frame; comparing it with the current one tells whether the
        /// truck is moving.
        /// </summary>
        private Vector3 _prevPosition; // 0x40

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

        // RVA: 0xA71E54 Offset: 0xA71E54 VA: 0xA71E54
        private void Awake()
        {
            _idleClip = soundList.GetSound(idleSound.ToString());
            _movingClip = soundList.GetSound(movingSound.ToString());
        }

        // RVA: 0xA71F90 Offset: 0xA71F90 VA: 0xA71F90
        private void OnEnable() => _prevPosition = transform.position;

        // RVA: 0xA71FBC Offset: 0xA71FBC VA: 0xA71FBC
        private void Update()
        {
            var clip = transform.position != _prevPosition ? _movingClip : _idleClip;
            _prevPosition = transform.position;
            if (audioSource.clip == clip) return;
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
