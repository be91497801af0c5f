using strange.extensions.mediation.impl;
using Runtime.Data.ValueObject;
using Runtime.Signals;


namespace Runtime.Views.Managers.BuildingManager
{
    public class BuildingManagerMediator : Mediator
    {
        [Inject]
        private BuildingManagerView view { get; set; }
        [Inject]
        private ModelSignals modelSignals { get; set; }
       

        /// <summary>
        /// Defensive-building model signals go straight to the view's handlers. They are wired
        /// before Init, so anything raised during Init is already delivered.
        /// </summary>
        public override void OnRegister()
        {
            modelSignals.OnDefensiveBuildingUpdated.AddListener(view.OnBuildingUpdated);
            modelSignals.OnDefensiveBuildingAdded.AddListener(view.OnBuildingAdded);
            modelSignals.OnDefensiveBuildingDeleted.AddListener(view.OnBuildingRemoved); 
            modelSignals.OnDefensiveBuildingsLoaded.AddListener(view.OnBuildingsLoaded);

            view.Init();
        }

        /// <summary>
        /// Each listener is removed in the same form it was added; a mismatch would leave the view
        /// receiving building changes after removal.
        /// </summary>
        public override void OnRemove()
        {
            modelSignals.OnDefensiveBuildingUpdated.RemoveListener(view.OnBuildingUpdated);
            modelSignals.OnDefensiveBuildingAdded.RemoveListener(view.OnBuildingAdded);
            modelSignals.OnDefensiveBuildingDeleted.RemoveListener(view.OnBuildingRemoved);
            modelSignals.OnDefensiveBuildingsLoaded.RemoveListener(view.OnBuildingsLoaded);
        }
    }
}
