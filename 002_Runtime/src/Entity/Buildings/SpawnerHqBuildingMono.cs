/*
 * Drives the spawn progress bars of a spawner building. Whenever the vo is set or updated,
 * UpdateVisuals divides the time since the last spawn by the spawn interval for the current level
 * and fills every progress renderer with that fraction. BuildingState reports Active only when a
 * vo is present and its stats say the building should be unlocked.
 */
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Animations;
using UnityEngine;
using Runtime.Enums;

namespace Runtime.Entity.Buildings
{
    public class SpawnerHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] private RectangleProgress[] spawnProgressRenderers;

        [SerializeField] public SpawnerBuildingVo spawnerBuildingVo;
        [SerializeField] private Transform spawnPos;

        /// <summary>
        /// A tent produces once it is unlocked.
        /// </summary>
        public BuildingActivenessType BuildingState =>
            spawnerBuildingVo != null && spawnerBuildingVo.buildingStatsVo.shouldBeUnlocked ? BuildingActivenessType.Active : BuildingActivenessType.Inactive;
        
        public override HqBuildingVo hqBuildingVo
        {
            get => spawnerBuildingVo;
            // The cast means only a SpawnerBuildingVo can be assigned; any other HqBuildingVo
            // throws InvalidCastException.
            protected set => spawnerBuildingVo = (SpawnerBuildingVo)value;
        }
        
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            UpdateVisuals();
        }

        public override void OnUnitVoUpdated()
        {
            UpdateVisuals();
        }
        
        /// <summary>
        /// Bars refresh only when this is called, since nothing here runs per frame; a null vo
        /// leaves them untouched.
        /// </summary>
        public void UpdateVisuals()
        {
            if (spawnerBuildingVo == null)
                return;
            var spawnInterval = spawnerBuildingVo.GetSpawnIntervalLevel(spawnerBuildingVo.buildingStatsVo.buildingLevel);
            foreach (var spawnProgressRenderer in spawnProgressRenderers)
                spawnProgressRenderer.Fill(Mathf.Clamp01((Time.time - spawnerBuildingVo.lastSpawnTime) / spawnInterval));
        }
    }
}
