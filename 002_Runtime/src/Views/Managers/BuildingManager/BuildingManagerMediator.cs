/*
 * Connects the model's building signals to BuildingManagerView for as long as this mediator is
 * registered. OnRegister adds all four listeners and then calls view.Init so the view's
 * collections exist; OnRemove takes the same four listeners off again.
 */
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
       

        public override void OnRegister()
        {
            modelSignals.OnBuildingUpdated.AddListener(view.OnBuildingUpdated);
            modelSignals.OnBuildingAdded.AddListener(view.OnBuildingAdded);
            modelSignals.OnBuildingRemoved.AddListener(view.OnBuildingRemoved); 
            modelSignals.OnBuildingsLoaded.AddListener(view.OnBuildingsLoaded);

            view.Init();
        }

        public override void OnRemove()
        {
            // Each listener removed here matches one added in OnRegister, so no building signal
            // reaches the view after removal.
            modelSignals.OnBuildingUpdated.RemoveListener(view.OnBuildingUpdated);
            modelSignals.OnBuildingAdded.RemoveListener(view.OnBuildingAdded);
            modelSignals.OnBuildingRemoved.RemoveListener(view.OnBuildingRemoved);
            modelSignals.OnBuildingsLoaded.RemoveListener(view.OnBuildingsLoaded);
        }
    }
}
