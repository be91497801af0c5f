/*
 * Connects a unit manager view to the shared signals: unit events from the model go into the view,
 * and deaths the view reports go back out as gameplay, mount and currency signals. OnRegister
 * subscribes and only then initializes the view, and OnRemove undoes the same subscriptions.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using Runtime.Signals;
using Runtime.Views.Managers.UnitManager;
using strange.extensions.mediation.impl;

namespace Runtime.Views.Managers.UnitManager
{
    /// <summary>
    /// Passes the unit model changes to the view, and each unit death to the gameplay signals (a
    /// mount's also to the mount signals).
    /// </summary>
    public class UnitManagerMediator : Mediator
    {
        [Inject]
        private UnitManagerView view { get; set; }

        [Inject]
        private ModelSignals modelSignals { get; set; }

        [Inject]
        private GameplaySignals gameplaySignals { get; set; }

        [Inject]
        private MountSignals mountSignals { get; set; }

        /// <summary>
        /// Runs for each death the view raises; the gameplay signal goes out first for every unit,
        /// whatever its faction.
        /// </summary>
        private void OnUnitDied(UnitVo unitVo)
        {
            gameplaySignals.OnUnitDied.Dispatch(unitVo);
            // Only a unit whose reference is a BaseMount also reaches the mount signals, passed on
            // as that mount.
            if (unitVo.reference is Runtime.Entity.Mounts.BaseMount mount) mountSignals.OnMountKilled.Dispatch(mount);
            // A dead enemy leaves a dog tag on the ground where it fell.
            if (unitVo.faction == Faction.Enemy && unitVo.RuntimeTransform)
                gameplaySignals.SpawnUnitCurrency.Dispatch(new GameplaySignals.UnitCurrencySpawnArgs
                {
                    spawnPoint = unitVo.RuntimeTransform.position, spawnRotation = unitVo.RuntimeTransform.rotation,
                    poolKey = PoolKey.DogTag, currencyType = CurrencyType.DOG_TAG_GREY, Amount = 1
                });
        }

        public override void OnRegister()
        {
            modelSignals.OnUnitsLoaded.AddListener(view.OnUnitLoaded);
            modelSignals.OnUnitAdded.AddListener(view.OnUnitAdded);
            modelSignals.OnUnitRemoved.AddListener(view.OnUnitRemoved);
            modelSignals.OnUnitUpdated.AddListener(view.OnUnitUpdated);
            // The death handler is attached before Init, so a death raised during initialization
            // already reaches the signals.
            view.OnUnitDied += OnUnitDied;
            view.Init();
        }

        public override void OnRemove()
        {
            // Removes exactly the listeners added in OnRegister, so the view stops receiving model
            // signals once the mediator is removed.
            modelSignals.OnUnitsLoaded.RemoveListener(view.OnUnitLoaded);
            modelSignals.OnUnitAdded.RemoveListener(view.OnUnitAdded);
            modelSignals.OnUnitRemoved.RemoveListener(view.OnUnitRemoved);
            modelSignals.OnUnitUpdated.RemoveListener(view.OnUnitUpdated);
            view.OnUnitDied -= OnUnitDied;
        }
    }
}
