/*
 * Drives an airport HQ's visuals from its value object: an intact or damaged plane, one bomb model
 * per loaded bomb, a fill level on each bomb slot renderer, and a repair countdown. OnUnitVoSet
 * stores the value object under both its HQ and airport types, builds the bomb models, then
 * refreshes everything, and OnUnitVoUpdated refreshes everything again. Each frame LateUpdate
 * refreshes only the time-driven parts, the slot fills and the repair timer, and does nothing
 * until a value object has been set. The casts throw InvalidCastException unless the entity value
 * object is an AirportHqBuildingVo.
 */
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Signals;
using TMPro;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class AirportHqBuildingMono : BaseHqBuildingMono
    {
        public AirportHqBuildingVo airportHqBuildingVo;
        public Runtime.Model.Mount.AirportHqBuildingType AirportHqBuildingType;
        /// <summary>
        /// The plane standing at the airport.
        /// </summary>
        public Mounts.PlaneMount PlaneMount;
        public Mounts.MountBehaviorMono mountBehaviorMono;
        public Mounts.BuildingEnumID buildingEnumID = Mounts.BuildingEnumID.AirportHQ;

        /// <summary>
        /// Takes the airport down; RemoveReferences then lets go of its plane.
        /// </summary>
        public void DestroyBuilding() => gameObject.SetActive(false);

        public void RemoveReferences() => PlaneMount = null;

        [SerializeField] private GameObject pfBombVisual;
        [SerializeField] private GameObject aircraftFullRoot;
        [SerializeField] private GameObject aircraftDamagedRoot;
        [SerializeField] private Transform bombRoot;

        [SerializeField] private GameObject   repairTimerRoot;
        [SerializeField] private TextMeshPro  repairTimerLeft;
        [SerializeField] private GameObject   variablesRoot;
        [SerializeField] private GameObject[] bombVisuals;

        [SerializeField] private MeshRenderer[] bombProgressRenderers;
        /// <summary>
        /// The shader property ID is computed once and shared by every instance; setting it through
        /// Renderer.material works on each renderer's own material instance, so every slot can show
        /// a different fill.
        /// </summary>
        private static readonly int             Fill = Shader.PropertyToID("_Fill");

        /// <summary>
        /// The plane's transform and spawn pose are read from the intact aircraft root, so they
        /// follow wherever that model sits in the scene.
        /// </summary>
        public Transform    planeTransform => aircraftFullRoot.transform;
        public Vector3      planeSpawnPos  => aircraftFullRoot.transform.position;
        public Quaternion   planeSpawnRot  => aircraftFullRoot.transform.rotation;


        public override HqBuildingVo hqBuildingVo { get; protected set; }

        /// <summary>
        /// Both value object fields are assigned before the visuals are built and refreshed,
        /// because every update method reads airportHqBuildingVo.
        /// </summary>
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            hqBuildingVo = (HqBuildingVo) baseGameEntityVo;
            airportHqBuildingVo = (AirportHqBuildingVo) baseGameEntityVo;
            CacheBombVisuals();
            UpdateAllVisuals();
        }

        public override void OnUnitVoUpdated()
        {
            UpdateAllVisuals();
        }

        private void AutoFindBombProgressRenderers(Transform root)
        {
            bombProgressRenderers = root.GetComponentsInChildren<MeshRenderer>(true);
        }

        private void Awake()
        {
        }

        /// <summary>
        /// Shows the loaded bombs and returns how long the load takes, one spawn time per bomb.
        /// </summary>
        public float PlayBombLoadAnimation()
        {
            UpdateBombVisuals();
            // The duration is the per-bomb spawn time times the current bomb count, for example
            // 0.5 s per bomb with 4 bombs gives 2 s.
            return airportHqBuildingVo.bombSpawnTimePerItem * airportHqBuildingVo.bombCount;
        }

        public void ResetBombProgressVisuals()
        {
            // Every slot is set to empty, but LateUpdate rewrites the fills from the value object
            // on the next frame.
            foreach (var progressRenderer in bombProgressRenderers) progressRenderer.material.SetFloat(Fill, 0f);
        }

        /// <summary>
        /// One bomb visual per slot under bombRoot, made from pfBombVisual when none are set.
        /// </summary>
        private void CacheBombVisuals()
        {
            // An array filled in the inspector is kept as it is; otherwise one instance is made
            // per child of bombRoot, parented with worldPositionStays false so it takes the slot's
            // local pose.
            if (bombVisuals != null && bombVisuals.Length > 0) return;
            bombVisuals = new GameObject[bombRoot.childCount];
            for (var i = 0; i < bombVisuals.Length; i++) bombVisuals[i] = Instantiate(pfBombVisual, bombRoot.GetChild(i), false);
        }

        private void LateUpdate()
        {
            if (airportHqBuildingVo == null) return;
            UpdateProgressVisuals();
            UpdateRepairVisuals();
        }

        private void UpdateAllVisuals()
        {
            UpdateAircraftVisuals();
            UpdateBombVisuals();
            UpdateProgressVisuals();
            UpdateRepairVisuals();
        }

        private void ProgressSpriteUpdate()
        {
            UpdateProgressVisuals();
        }

        /// <summary>
        /// Loaded slots are full, the next slot fills as its spawn time runs down, the rest are empty.
        /// </summary>
        private void UpdateProgressVisuals()
        {
            // Max keeps the divisor above zero when the spawn time is zero; with a spawn time of 2
            // and 0.5 remaining, the next slot fills to 0.75.
            var nextProgress = 1f - airportHqBuildingVo.bombNextSpawnRemainingTime / Mathf.Max(airportHqBuildingVo.bombSpawnTimePerItem, 0.0001f);
            // With bombCount 2 and four renderers the fills are 1, 1, nextProgress, 0; when
            // bombCount reaches the renderer count, no slot shows partial progress.
            for (var i = 0; i < bombProgressRenderers.Length; i++)
                bombProgressRenderers[i].material.SetFloat(Fill, i < airportHqBuildingVo.bombCount ? 1f : i == airportHqBuildingVo.bombCount ? nextProgress : 0f);
        }

        private void UpdateRepairVisuals()
        {
            // The timer object is shown only while the plane is destroyed, yet its text is
            // rewritten every frame; CeilToInt rounds 2.1 s up to "3s".
            repairTimerRoot.SetActive(airportHqBuildingVo.isPlaneDestroyed);
            repairTimerLeft.text = Mathf.CeilToInt(airportHqBuildingVo.planeRemainingTimeToRepair) + "s";
        }

        private void UpdateAircraftVisuals()
        {
            // Exactly one of the intact and damaged aircraft roots is active at any time.
            aircraftFullRoot.SetActive(!airportHqBuildingVo.isPlaneDestroyed);
            aircraftDamagedRoot.SetActive(airportHqBuildingVo.isPlaneDestroyed);
        }

        private void UpdateBombVisuals()
        {
            // Bomb models are shown in slot order, so a bombCount of 3 shows the first three and
            // hides the rest.
            for (var i = 0; i < bombVisuals.Length; i++) bombVisuals[i].SetActive(i < airportHqBuildingVo.bombCount);
        }
    }
}
