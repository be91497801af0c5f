/*
 * Turns gameplay, projectile, mount and model signals into sound effects by forwarding each one to
 * the view's pooled audio sources. OnRegister first loads the clip dictionary from the sound model
 * into the view, then subscribes one handler per signal, and OnRemove unsubscribes the same
 * sixteen handlers, so the clips are in place before any signal can fire. Most handlers play a
 * fixed sound type without a position. The projectile handlers play at a world position, and they
 * are skipped when the sound model already has an attached sound keyed by that position.
 */
using System.Linq;
using DG.Tweening;
using Runtime.Data.ValueObject;
using Runtime.Entity.CurrencyStacker;
using Runtime.Entity.Mounts;
using Runtime.Enums;
using Runtime.Helper;
using Runtime.Model.SoundModel;
using Runtime.Signals;
using static Runtime.Signals.ModelSignals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Managers.SoundManager
{
    public class SoundManagerMediator : Mediator
    {
        /// <summary>
        /// These are set by the injection framework before OnRegister runs, and none of them is
        /// assigned in this class.
        /// </summary>
        [Inject] private SoundManagerView view { get; set; }
        [Inject] private ISoundModel soundModel { get; set; }
        [Inject] private ProjectileSignals projectileSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private Model.IGameModel gameModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }

        private void OnPlayerRevived(UnitVo unitVo)
        {
            view.PlayClipSpatial(SoundType.PLAYER_RESPAWN, 1);
        }

        private void OnPlayerDied(UnitVo unitVo)
        {
            view.PlayClipSpatial(SoundType.PLAYER_DEAD, 1);
        }

        private void OnSpawnerBuildingUnitSpawned(UnitVo unitVo)
        {
            view.PlayClipSpatial(SoundType.NEW_SOLDIER_SPAWNED, 1); 
        }

        private void OnAttachCurrentPlayerMount(BaseMount baseMount)
        {
            // The mount supplies its own sound type, so that clip must exist in the dictionary
            // passed to the view.
            view.PlayClipSpatial(baseMount.idleSound);
        }

        private void OnProjectileHit(Vector3 pos, WeaponType weaponType)
        {
            // AttachedSounds is looked up by the exact Vector3 position. The explosion plays at
            // the hit point only when no entry matches, and the weapon type is not used.
            if (!soundModel.AttachedSounds.TryGetValue(pos, out var source))
            {
                view.PlayClipAt(pos, SoundType.BOMB_EXPLOSION);
            }
        }

        private void OnNukeButtonClick()
        {
            view.PlayClipSpatial(SoundType.NUKE_BUTTON_CLICK);
        }

        private void OnProjectileSpawned(Vector3 pos, WeaponType weaponType)
        {
            // Only helicopter rockets get a firing sound; every other weapon type is silent here.
            if (weaponType == WeaponType.HELICOPTER_ROCKET)
            {
                if (!soundModel.AttachedSounds.TryGetValue(pos, out var source))
                {
                    // After a 0.2 second delay the callback plays the fire sound at the spawn
                    // position, and SetLoops(2) runs it twice. The id lets these sequences be
                    // found or killed by SoundType.BAZOOKA_FIRE.
                    DOTween.Sequence()
                        .SetDelay(0.2f)
                        .AppendCallback(() => view.PlayClipAt(pos, SoundType.BAZOOKA_FIRE))
                        .SetLoops(2)
                        .SetId(SoundType.BAZOOKA_FIRE);
                }
            }
        }

        private void OnPlayerCurrencyChanged(PlayerCurrencyChangeArgs args)
        {
            // Currency types that CurrencyHelper rejects make no sound.
            if (!CurrencyHelper.IsLegitCurrency(args.currencyType)) return;
            var amount = args.newAmount;

            // Pitch rises with the new total: amount / 100 is clamped to 1..2, so 50 gives 1, 150
            // gives 1.5 and 400 gives 2.
            view.PlayClipSpatial(SoundType.TAG_COLLECT, pitch: Mathf.Clamp(amount / 100f, 1, 2f));
        }

        private void OnHqBuildingUpgraded(HqBuildingVo hqBuildingVo)
        {
            view.PlayClipSpatial(SoundType.BUILDING_UPGRADED, 1);
        }

        private void OnNukeExploded()
        {
            view.PlayClipSpatial(SoundType.NUKE_EXPLODE);
        }

        private void OnNukeFired()
        {
            view.PlayClipSpatial(SoundType.NUKE_ALARM);
        }

        private void OnRankUpgraded()
        {
            view.PlayClipSpatial(SoundType.RANK_UP);
        }

        private void OnPlayerCurrencyMaxCapacity()
        {
            view.PlayClipSpatial(SoundType.MAX_CAPACITY);
        }

        private void OnCombatStarted()
        {
            view.PlayClipSpatial(SoundType.CHARGE);
        }

        private void OnUnitGrabbedAmmo(UnitVo unitVo)
        {
            // Plays at normal pitch with volume 2, twice the default used elsewhere.
            view.PlayClipSpatial(SoundType.SOLDIER_EQUIP_WEAPON, 1f, 2f);
        }

        private void OnChargeEnter()
        {
            view.PlayClipSpatial(SoundType.CHARGE_AREA_ENTER);
        }

        public override void OnRegister()
        {
            // The sound list maps each sound type to one clip.
            soundModel.AudioClips = soundModel.GetSoundList();

            // The view keeps this dictionary and looks clips up by type on every play, so it has
            // to be set before the listeners below are added.
            view.Init(soundModel.AudioClips);


            projectileSignals.OnProjectileHit.AddListener(OnProjectileHit);
            projectileSignals.OnProjectileSpawned.AddListener(OnProjectileSpawned);
            mountSignals.OnAttachCurrentPlayerMount.AddListener(OnAttachCurrentPlayerMount);
            gameplaySignals.OnNukeButtonClick.AddListener(OnNukeButtonClick);
            gameplaySignals.OnNukeExploded.AddListener(OnNukeExploded);
            gameplaySignals.OnNukeFired.AddListener(OnNukeFired);
            modelSignals.OnPlayerCurrencyChanged.AddListener(OnPlayerCurrencyChanged);
            modelSignals.OnPlayerCurrencyMaxCapacity.AddListener(OnPlayerCurrencyMaxCapacity);
            gameplaySignals.OnRankUpgraded.AddListener(OnRankUpgraded);
            gameplaySignals.OnSpawnerBuildingUnitSpawned.AddListener(OnSpawnerBuildingUnitSpawned);
            modelSignals.OnHqBuildingLevelUpdated.AddListener(OnHqBuildingUpgraded);
            gameplaySignals.OnPlayerRevived.AddListener(OnPlayerRevived);
            gameplaySignals.OnPlayerDied.AddListener(OnPlayerDied);
            gameplaySignals.OnCombatStarted.AddListener(OnCombatStarted);
            gameplaySignals.OnUnitGrabbedAmmo.AddListener(OnUnitGrabbedAmmo);
            gameplaySignals.OnChargeAreaEnter.AddListener(OnChargeEnter);
        }

        public override void OnRemove()
        {
            // Mirrors OnRegister listener for listener, so no handler stays subscribed after the
            // mediator is removed.
            projectileSignals.OnProjectileHit.RemoveListener(OnProjectileHit);
            projectileSignals.OnProjectileSpawned.RemoveListener(OnProjectileSpawned);
            mountSignals.OnAttachCurrentPlayerMount.RemoveListener(OnAttachCurrentPlayerMount);
            gameplaySignals.OnNukeButtonClick.RemoveListener(OnNukeButtonClick);
            gameplaySignals.OnNukeExploded.RemoveListener(OnNukeExploded);
            gameplaySignals.OnNukeFired.RemoveListener(OnNukeFired);
            modelSignals.OnPlayerCurrencyChanged.RemoveListener(OnPlayerCurrencyChanged);
            gameplaySignals.OnRankUpgraded.RemoveListener(OnRankUpgraded);
            modelSignals.OnPlayerCurrencyMaxCapacity.RemoveListener(OnPlayerCurrencyMaxCapacity);
            gameplaySignals.OnSpawnerBuildingUnitSpawned.RemoveListener(OnSpawnerBuildingUnitSpawned);
            modelSignals.OnHqBuildingLevelUpdated.RemoveListener(OnHqBuildingUpgraded);
            gameplaySignals.OnPlayerRevived.RemoveListener(OnPlayerRevived);
            gameplaySignals.OnPlayerDied.RemoveListener(OnPlayerDied);
            gameplaySignals.OnCombatStarted.RemoveListener(OnCombatStarted);
            gameplaySignals.OnUnitGrabbedAmmo.RemoveListener(OnUnitGrabbedAmmo);
            gameplaySignals.OnChargeAreaEnter.RemoveListener(OnChargeEnter);
        }
    }
}
