using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;

namespace Runtime.Entity.Buildings
{
    public class AirportHqBuildingMono : BaseHqBuildingMono
    {
        public AirportHqBuildingVo airportHqBuildingVo;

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
        /// Looked up once so per-frame material updates skip the string lookup; progress materials
        /// must expose a "_Fill" property.
        /// </summary>
        private static readonly int             Fill = Shader.PropertyToID("_Fill");

        /// <summary>
        /// Planes spawn at the intact aircraft model's transform, so moving or rotating that object
        /// moves the spawn point. These throw if the root is not assigned.
        /// </summary>
        public Transform    planeTransform => aircraftFullRoot.transform;
        public Vector3      planeSpawnPos  => aircraftFullRoot.transform.position;
        public Quaternion   planeSpawnRot  => aircraftFullRoot.transform.rotation;


        public override HqBuildingVo hqBuildingVo { get; protected set; }

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            // A direct cast, so a value that is not an HqBuildingVo throws InvalidCastException
            // rather than leaving hqBuildingVo null.
            hqBuildingVo = (HqBuildingVo) baseGameEntityVo;
        }

        public override void OnUnitVoUpdated()
        {
        }

        private void AutoFindBombProgressRenderers(Transform root)
        {
        }

        private void Awake()
        {
        }

        public float PlayBombLoadAnimation()
        {
            return 0;
        }

        public void ResetBombProgressVisuals()
        {
        }

        private void CacheBombVisuals()
        {
        }

        private void LateUpdate()
        {
        }

        private void UpdateAllVisuals()
        {
        }

        private void ProgressSpriteUpdate()
        {
        }

        private void UpdateProgressVisuals()
        {
        }

        private void UpdateRepairVisuals()
        {
        }

        private void UpdateAircraftVisuals()
        {
        }

        private void UpdateBombVisuals()
        {
        }
    }
}
