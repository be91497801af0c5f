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

        // RVA: 0xA71E54 Offset: 0xA71E54 VA: 0xA71E54
        private void Awake() { }

        // RVA: 0xA71F90 Offset: 0xA71F90 VA: 0xA71F90
        private void OnEnable() { }

        // RVA: 0xA71FBC Offset: 0xA71FBC VA: 0xA71FBC
        private void Update() { }
    }
}
