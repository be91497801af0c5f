/*
 * Connects the projectile view to the game's signals. A level start clears every shot still flying
 * and registers the model's current units. Unit load, add and remove signals go straight to the
 * view. The SpawnProjectile signal reaches the view's SpawnProjectile. The view's spawn and hit
 * callbacks are re-dispatched as projectile signals carrying the world position and weapon type.
 * OnRemove takes back each subscription OnRegister made, so the two lists must stay mirrored.
 */
using Runtime.Enums;
using Runtime.Model.Unit;
using Runtime.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Runtime.Views.Managers.ProjectileManager
{
    public class ProjectileManagerMediator : Mediator
    {
        [Inject] private ProjectileManagerView view { get; set; }
        [Inject] private LevelSignals levelSignals { get; set; }
        [Inject] private ModelSignals modelSignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private ProjectileSignals projectileSignals { get; set; }

        private void OnLevelStart()
        {
            // In-flight and queued shots from the previous level are despawned before the units
            // are registered again. The unit set itself is not cleared, and its HashSet keeps
            // units that are already known from being subscribed twice.
            view.RemoveAll();
            view.OnUnitsLoaded(runtimeUnitModel.AllUnits);
        }

        private void OnProjectileSpawned(Vector3 position, WeaponType weaponType)
        {
            projectileSignals.OnProjectileSpawned.Dispatch(position, weaponType);
        }

        private void OnProjectileHit(Vector3 position, WeaponType weaponType)
        {
            projectileSignals.OnProjectileHit.Dispatch(position, weaponType);
        }

        public override void OnRegister()
        {
            levelSignals.LevelStart.AddListener(OnLevelStart);
            // The view's methods are passed as method groups; delegates built from the same target
            // and method compare equal, which is what lets the matching RemoveListener calls in
            // OnRemove detach them.
            modelSignals.OnUnitsLoaded.AddListener(view.OnUnitsLoaded);
            modelSignals.OnUnitAdded.AddListener(view.OnUnitAdded);
            modelSignals.OnUnitRemoved.AddListener(view.OnUnitRemoved);
            projectileSignals.SpawnProjectile.AddListener(view.SpawnProjectile);
            // These are public UnityAction fields on the view, so += adds to whatever other
            // handlers are already attached.
            view.OnProjectileSpawned += OnProjectileSpawned;
            view.OnProjectileHit += OnProjectileHit;
        }

        public override void OnRemove()
        {
            levelSignals.LevelStart.RemoveListener(OnLevelStart);
            modelSignals.OnUnitsLoaded.RemoveListener(view.OnUnitsLoaded);
            modelSignals.OnUnitAdded.RemoveListener(view.OnUnitAdded);
            modelSignals.OnUnitRemoved.RemoveListener(view.OnUnitRemoved);
            projectileSignals.SpawnProjectile.RemoveListener(view.SpawnProjectile);
            view.OnProjectileSpawned -= OnProjectileSpawned;
            view.OnProjectileHit -= OnProjectileHit;
        }
    }
}
