using Lean.Pool;
using MVC.Base.Runtime.Extension;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Animations;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class SpawnerHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] private RectangleProgress[] spawnProgressRenderers;

        [SerializeField] public SpawnerBuildingVo spawnerBuildingVo;
        [SerializeField] private Transform spawnPos;
        
        /// <summary>
        /// The setter casts to SpawnerBuildingVo, so assigning any other HqBuildingVo type throws
        /// InvalidCastException.
        /// </summary>
        public override HqBuildingVo hqBuildingVo
        {
            get => spawnerBuildingVo;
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
        /// Returns early while no spawner data has been assigned, so it is safe to call before the
        /// vo is set.
        /// </summary>
        public void UpdateVisuals()
        {
            if (spawnerBuildingVo == null)
                return;
        }
    }
}
