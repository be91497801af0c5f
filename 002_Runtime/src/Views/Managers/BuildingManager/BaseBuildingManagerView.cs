/*
 * Keeps one pooled scene object per building value object: it spawns one on add, despawns it on
 * remove and refreshes it on update. A list holds the spawned objects, and a dictionary maps each
 * value object to its index in that list, so every removal must shift the indices stored after it.
 * Init must run before any handler because it creates both collections.
 */
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Data.ValueObject;
using Runtime.Entity;

namespace Runtime.Views.Managers.BuildingManager
{
    public class BaseBuildingManagerView<T> : MVCPoolView where T : BaseGameEntityVo
    {
        public void Init()
        {
            _buildings = new List<BaseEntityMono>();
            _indexMap = new Dictionary<T, int>();
        }

        private BaseEntityMono SpawnNewBuilding(T buildingVo)
        {
            var building = _pool.Spawn(buildingVo.poolKey.ToString()).GetComponent<BaseEntityMono>();
            building.SetVo(buildingVo);
            buildingVo.ApplyCachedTransformFromVo();
            return building;
        }

        private List<BaseEntityMono> _buildings;
        private Dictionary<T, int> _indexMap;

        public void OnBuildingUpdated(T buildingVo)
        {
            // Value objects that were never added, or were already removed, are ignored.
            if (_indexMap.TryGetValue(buildingVo, out var index)) _buildings[index].OnUnitVoUpdated();
        }

        public void OnBuildingAdded(T buildingVo)
        {
            // A value object added twice keeps its first building, and no second one is spawned.
            if (_indexMap.ContainsKey(buildingVo)) return;
            // The index is the count before the add: with 3 buildings held, the new one gets index
            // 3.
            _indexMap[buildingVo] = _buildings.Count;
            _buildings.Add(SpawnNewBuilding(buildingVo));
        }

        public void OnBuildingRemoved(T buildingVo)
        {
            // For example, removing index 1 of four buildings turns the stored indices 2 and 3
            // into 1 and 2.
            if (!_indexMap.TryGetValue(buildingVo, out var index)) return;
            _pool.Despawn(_buildings[index].gameObject);
            _buildings.RemoveAt(index);
            _indexMap.Remove(buildingVo);
            // The buildings after the removed one move up by one place.
            foreach (var vo in _indexMap.Keys.Where(vo => _indexMap[vo] > index).ToList()) _indexMap[vo]--;
        }

        public void OnBuildingsLoaded(List<T> buildingVos)
        {
            // Every current building is despawned before Init replaces the collections, so no
            // spawned object is left untracked.
            foreach (var building in _buildings) _pool.Despawn(building.gameObject);
            Init();
            foreach (var buildingVo in buildingVos) OnBuildingAdded(buildingVo);
        }
    }
}
