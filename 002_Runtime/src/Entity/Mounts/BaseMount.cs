/*
 * Keeps a pooled mount's sound clips and damage-stage objects in step with the unit's health.
 * Awake looks up the idle and moving clips through the pool manager's sound list, but only when an
 * audio source is assigned. SoundLoop then replays the idle clip at intervals while that source is
 * already playing. Damage goes through the base unit first and then UpdateDamageStage, and setting
 * a new unit value object resets the stages. Subclasses supply movement and the rules for
 * attaching and detaching a driver.
 */
using MVC.Base.Runtime.Abstract.Function;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Entity.Units;
using Runtime.Manager;
using UnityEngine;

namespace Runtime.Entity.Mounts
{
    public abstract class BaseMount : BaseUnitMono, IPoolable
    {
        /// <summary>
        /// Entry i stays active while the health share reaches its slice, so the last entries
        /// switch off first as health falls.
        /// </summary>
        [SerializeField] private GameObject[] damageStages;
        public MountType mountType;

        /// <summary>
        /// When false, ResetDamageVisuals hides every stage and UpdateDamageStage returns at once,
        /// so no stage is ever shown.
        /// </summary>
        public bool isDamageStageAdditive;
        public SoundType idleSound;
        public SoundType movingSound;
        /// <summary>
        /// The parachute the rider comes down with, and where it lands.
        /// </summary>
        public Animations.Parachute Parachute;
        public Vector3 SpawnPoint;
        /// <summary>
        /// The effect played where the mount is destroyed.
        /// </summary>
        public ParticleSystem BaseMountDestroyEffect;
        public MountTypeEnum mountTypeID;
        public PlayerMountData? playerMountData;
        protected AudioClip idleClip;
        protected AudioClip movingClip;
        public AudioSource audioSource;
        [SerializeField] private CD_SoundList _cdSoundList;
        private float _lastSoundTime;
        public abstract void Move(Vector3 direction);
        public abstract bool hasDriver { get; }
        public abstract PlayerSoldier riderSoldier { get; set; }
        public abstract void AttachDriver(PlayerSoldier playerSoldier);
        public abstract void DetachCurrentDriver();
        /// <summary>
        /// speed is the minimum number of seconds between one-shots. Example: with speed 0.5 and a
        /// last stamp of 10.0, a call at 10.6 plays idleClip and stamps 10.6. While the source is
        /// stopped, each call only moves the stamp forward, so no one-shot starts playback.
        /// </summary>
        public void SoundLoop(float speed)
        {
            if (audioSource == null)
            {
                return;
            }

            if (audioSource.isPlaying)
            {
                if (Time.time - _lastSoundTime > speed)
                {
                    audioSource.PlayOneShot(idleClip);
                    _lastSoundTime = Time.time;
                }
            }
            else
            {
                _lastSoundTime = Time.time;
            }
        }

        /// <summary>
        /// Clips are looked up by the enum names of idleSound and movingSound. With no audioSource,
        /// both clips stay null.
        /// </summary>
        protected virtual void Awake()
        {
            if (audioSource != null)
            {
                _cdSoundList = ManagerProvider.Instance.PoolManager.GetPrefab<CD_SoundList>();
                if (_cdSoundList != null)
                {
                    idleClip = _cdSoundList.GetSound(idleSound.ToString());
                    movingClip = _cdSoundList.GetSound(movingSound.ToString());
                }
                else
                {
                    Debug.LogError("CD_SoundList not found in the scene.", this);
                }
            }
        }

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            ResetDamageVisuals();
        }

        private void ResetDamageVisuals()
        {
            if (damageStages == null)
            {
                return;
            }

            // Additive mounts start with every stage shown, which matches full health; the rest
            // start with none shown.
            foreach (var damageStage in damageStages) damageStage.SetActive(isDamageStageAdditive);
        }

        public virtual void UpdateDamageStage()
        {
            if (damageStages == null || !isDamageStageAdditive)
            {
                return;
            }

            // Example: 45 of 100 health across 4 stages gives 45 / 25 = 1.8, which rounds up to 2,
            // so stages 0 and 1 stay active. At 0 health, no stage is active.
            var healthPercentage = GetHealth() / (float)GetMaxHealth() * 100f;
            var damageStage = Mathf.CeilToInt(healthPercentage / ((float)100 / damageStages.Length));
            for (var i = 0; i < damageStages.Length; i++)
            {
                damageStages[i].SetActive(i + 1 <= damageStage);
            }
        }

        public override void TakeDamage(int amount)
        {
            // The base call runs first so the stage refresh reads the health after the damage.
            base.TakeDamage(amount);
            UpdateDamageStage();
        }
    }
}
