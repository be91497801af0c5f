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
    /// <summary>
    /// Maps gameplay and model signals to one-shot sound effects played through SoundManagerView.
    /// </summary>
    public class SoundManagerMediator : Mediator
    {
        [Inject] private SoundManagerView view { get; set; }
        [Inject] private ISoundModel soundModel { get; set; }
        [Inject] private ProjectileSignals projectileSignals { get; set; }
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private Model.IGameModel gameModel { get; set; }
        [Inject] private MountSignals mountSignals { get; set; }

        private void OnPlayerRevived(UnitVo obj)
        {
            view.PlayClipSpatial(SoundType.Sfx_Revive, 1);
        }

        private void OnPlayerDied(UnitVo obj)
        {
            view.PlayClipSpatial(SoundType.Sfx_Player_Die, 1);
        }

        private void OnSpawnerBuildingUnitSpawned(UnitVo obj)
        {
            view.PlayClipSpatial(SoundType.Sfx_UnitSpawned, 1); 
        }

        private void OnAttachCurrentPlayerMount(BaseMount baseMount)
        {
        }

        /// <summary>
        /// A hit only plays the explode sound when no attached sound is stored under that exact
        /// position.
        /// </summary>
        private void OnProjectileHit(Vector3 pos, WeaponType weaponType)
        {
            if (!soundModel.AttachedSounds.TryGetValue(pos, out var source))
            {
                view.PlayClipAt(pos, SoundType.Sfx_Explode);
            }
        }

        private void OnNukeButtonClick()
        {
            view.PlayClipSpatial(SoundType.Sfx_Nuke);
        }

        private void OnProjectileSpawned(Vector3 pos, WeaponType weaponType)
        {
            if (weaponType == WeaponType.Rocket)
            {
                if (!soundModel.AttachedSounds.TryGetValue(pos, out var source))
                {
                    // The Id lets these whoosh sequences be found or killed as a group through the
                    // SoundType value.
                    DOTween.Sequence()
                        .SetDelay(0.2f)
                        .AppendCallback(() => view.PlayClipAt(pos, SoundType.Sfx_Rocket_Whoosh))
                        .SetLoops(2)
                        .SetId(SoundType.Sfx_Rocket_Whoosh);
                }
            }
        }

        private void OnPlayerCurrencyChanged(PlayerCurrencyChangeArgs currencyChangeArgs)
        {
            var args = currencyChangeArgs.Args;
            if (!CurrencyHelper.IsLegitCurrency(args.CurrencyType)) return;
            var amount = gameModel.GetPlayerCurrency(args.CurrencyType).CurrencyAmount;

            // Pitch rises with the stored currency amount. For example, 150 gives 1.5, anything
            // below 100 gives 1, and 200 or more gives 2.
            view.PlayClipSpatial(SoundType.Sfx_Currency, pitch: Mathf.Clamp(amount / 100f, 1, 2f));
        }

        private void OnHqBuildingUpdated(HqBuildingVo hqBuildingVo)
        {
            view.PlayClipSpatial(SoundType.Sfx_BaseUpgraded, 1);
        }

        private void OnNukeExploded()
        {
            view.PlayClipSpatial(SoundType.Sfx_Explosion);
        }

        private void OnNukeFired()
        {
            view.PlayClipSpatial(SoundType.Sfx_Nuke_Flying);
        }

        private void OnRankUpgraded()
        {
        }

        private void OnPlayerCurrencyMaxCapacity()
        {
            view.PlayClipSpatial(SoundType.Size_Max);
        }

        private void OnCombatStarted()
        {
            view.PlayClipSpatial(SoundType.Sfx_Siren);
        }

        private void OnUnitGrabbedAmmo(UnitVo obj)
        {
            // Volume 2 is a PlayOneShot scale, which makes the reload louder than the source's
            // base volume.
            view.PlayClipSpatial(SoundType.SFX_Reload, 1f, 2f);
        }

        private void OnChargeEnter()
        {
            view.PlayClipSpatial(SoundType.Sfx_Charge);
        }

        public override void OnRegister()
        {
            // ToDictionary throws if two config entries share a SoundType, so each sound type may
            // appear only once.
            soundModel.AudioClips = gameModel.Config.AudioClips.ToDictionary(x => x.SoundType, x => x.Clip);

            // Clips and sources are set up before any listener is added, so no signal can reach
            // the view before it is ready.
            view.Init(soundModel.AudioClips);


            projectileSignals.OnWeaponHit.AddListener(OnProjectileHit);
            gameplaySignals.OnProjectileSpawned.AddListener(OnProjectileSpawned);
            mountSignals.OnStill.AddListener(OnAttachCurrentPlayerMount);
            projectileSignals.OnNukeButtonClick.AddListener(OnNukeButtonClick);
            projectileSignals.OnNukeExplode.AddListener(OnNukeExploded);
            projectileSignals.OnNukeFired.AddListener(OnNukeFired);
            modelSignals.OnPlayerCurrencyValueChanged.AddListener(OnPlayerCurrencyChanged);
            modelSignals.OnPlayerCurrencyMaxCapacity.AddListener(OnPlayerCurrencyMaxCapacity);
            modelSignals.OnRankUpgraded.AddListener(OnRankUpgraded);
            modelSignals.OnSpawnerUnitSpawned.AddListener(OnSpawnerBuildingUnitSpawned);
            modelSignals.OnHqBuildingUpdate.AddListener(OnHqBuildingUpdated);
            modelSignals.OnPlayerRevive.AddListener(OnPlayerRevived);
            modelSignals.OnPlayerDied.AddListener(OnPlayerDied);
            gameplaySignals.OnCombatStart.AddListener(OnCombatStarted);
            gameplaySignals.OnAmmoPickUp.AddListener(OnUnitGrabbedAmmo);
            gameplaySignals.OnChargeEnter.AddListener(OnChargeEnter);
        }

        public override void OnRemove()
        {
            // Each listener added in OnRegister is removed here; keep the two lists in step.
            projectileSignals.OnWeaponHit.RemoveListener(OnProjectileHit);
            gameplaySignals.OnProjectileSpawned.RemoveListener(OnProjectileSpawned);
            mountSignals.OnStill.RemoveListener(OnAttachCurrentPlayerMount);
            projectileSignals.OnNukeButtonClick.RemoveListener(OnNukeButtonClick);
            projectileSignals.OnNukeExplode.RemoveListener(OnNukeExploded);
            projectileSignals.OnNukeFired.RemoveListener(OnNukeFired);
            modelSignals.OnPlayerCurrencyValueChanged.RemoveListener(OnPlayerCurrencyChanged);
            modelSignals.OnRankUpgraded.RemoveListener(OnRankUpgraded);
            modelSignals.OnPlayerCurrencyMaxCapacity.RemoveListener(OnPlayerCurrencyMaxCapacity);
            modelSignals.OnSpawnerUnitSpawned.RemoveListener(OnSpawnerBuildingUnitSpawned);
            modelSignals.OnHqBuildingUpdate.RemoveListener(OnHqBuildingUpdated);
            modelSignals.OnPlayerRevive.RemoveListener(OnPlayerRevived);
            modelSignals.OnPlayerDied.RemoveListener(OnPlayerDied);
            gameplaySignals.OnCombatStart.RemoveListener(OnCombatStarted);
            gameplaySignals.OnAmmoPickUp.RemoveListener(OnUnitGrabbedAmmo);
            gameplaySignals.OnChargeEnter.RemoveListener(OnChargeEnter);
        }
    }
}
