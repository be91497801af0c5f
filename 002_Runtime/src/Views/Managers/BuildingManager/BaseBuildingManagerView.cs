using System.Collections.Generic;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Data.ValueObject;
using Runtime.Entity;

namespace Runtime.Views.Managers.BuildingManager
{
    /// <summary>
    /// Shared building view for any entity value-object type, pooled through MVCPoolView. _indexMap
    /// is keyed by the value object itself, so lookups depend on how T defines equality.
    /// </summary>
    public class BaseBuildingManagerView<T> : MVCPoolView where T : BaseGameEntityVo
    {
        public void Init()
        {
        }

        private BaseEntityMono SpawnNewBuilding(T buildingVo)
        {
            return default;
        }

        private List<BaseEntityMono> _buildings;
        private Dictionary<T, int> _indexMap;

        public void OnBuildingUpdated(T hqBuildingVo)
        {
        }

        public void OnBuildingAdded(T buildingVo)
        {
        }

        public void OnBuildingRemoved(T buildingVo)
        {
        }

        public void OnBuildingsLoaded(List<T> buildingVos)
        {
        }
    }
}
