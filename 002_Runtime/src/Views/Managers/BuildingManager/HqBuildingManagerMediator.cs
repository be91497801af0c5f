/*
 * Connects the model's HQ building signals to HqBuildingManagerView, in the same way the plain
 * building mediator does. On registration it also points four object groups of the current HQ view
 * (Platforms, DistributionArea, Houses and Machines) at this view's transform. Removal takes off
 * the signal listeners only, so those groups keep pointing at the view's transform.
 */
using strange.extensions.mediation.impl;
using Runtime.Data.ValueObject;
using Runtime.Signals;


namespace Runtime.Views.Managers.BuildingManager
{
    public class HqBuildingManagerMediator : Mediator
    {
        [Inject]
        private HqBuildingManagerView view { get; set; }
        [Inject]
        private ModelSignals modelSignals { get; set; }
        [Inject]
        private Runtime.Model.Headquarters.IRuntimeHqModel runtimeHqModel { get; set; }
       

        public override void OnRegister()
        {
            modelSignals.OnHqBuildingUpdated.AddListener(view.OnBuildingUpdated);
            modelSignals.OnHqBuildingAdded.AddListener(view.OnBuildingAdded);

            modelSignals.OnHqBuildingRemoved.AddListener(view.OnBuildingRemoved);
           
            modelSignals.OnHqBuildingsLoaded.AddListener(view.OnBuildingsLoaded);

            view.Init();
            // Every HQ building stands under this view, so its groups are the view itself.
            var objectView = runtimeHqModel.CurrentHqData.HqView.ObjectView;
            // The chained assignment gives all four groups the same transform reference.
            objectView.Platforms = objectView.DistributionArea = objectView.Houses = objectView.Machines = view.transform;
        }

        public override void OnRemove()
        {
            modelSignals.OnHqBuildingUpdated.RemoveListener(view.OnBuildingUpdated);
            
            modelSignals.OnHqBuildingAdded.RemoveListener(view.OnBuildingAdded);
            modelSignals.OnHqBuildingRemoved.RemoveListener(view.OnBuildingRemoved);
            modelSignals.OnHqBuildingsLoaded.RemoveListener(view.OnBuildingsLoaded);
        }
    }
}
