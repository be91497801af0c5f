using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Entity.Stack;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Model.Mount
{
    /// <summary>
    /// A list of value objects looked up by a condition.
    /// </summary>
    public class VoList<T> : List<T>
    {
        public T Get(Func<T, bool> match) => this.FirstOrDefault(match);
        public bool Exist(Func<T, bool> match) => this.Any(match);
        public List<T> GetList(Func<T, bool> match) => this.Where(match).ToList();
    }

    public class PlaneMountVoList : VoList<PlaneMountVo>
    {
        /// <summary>
        /// A plane mount not spawned yet, made when all are in use.
        /// </summary>
        public PlaneMountVo GetUnSpawnedVo()
        {
            var planeMountVo = Get(vo => !vo.IsSpawned);
            if (planeMountVo == null) Add(planeMountVo = new PlaneMountVo());
            return planeMountVo;
        }
    }

    /// <summary>
    /// A plane the airport delivers: its kind and level, its controller and the item it came from.
    /// </summary>
    public class PlaneMountVo
    {
        public bool IsSpawned;
        public PlaneCollectableVo PlaneCollectableVo = new PlaneCollectableVo();
        public MountController MountController;
        public CollectableMono CurrentCollectableMono;
    }

    public class PlaneCollectableVo
    {
        public int PlaneType;
        public int PlaneUpgradeLevel;
    }

    public class PlaneItemHolderVo
    {
        public object ItemHolderRemote;
        public PropData IProp;
    }

    public class PropData
    {
        public readonly int Type;
        public readonly int UpgradeLevel;

        public PropData(int type, int upgradeLevel)
        {
            Type = type;
            UpgradeLevel = upgradeLevel;
        }
    }

    /// <summary>
    /// The items a building asks for, and where each is shown.
    /// </summary>
    public class ItemRequirementVo
    {
        public List<CollectableMono> ItemVos = new List<CollectableMono>();
        public List<PointerRemote> Pointers = new List<PointerRemote>();

        public PointerRemote this[Func<CollectableMono, bool> match] =>
            Pointers.ElementAtOrDefault(ItemVos.FindIndex(item => match(item))) ?? new PointerRemote();
    }

    public class PointerRemote
    {
        public List<Object> Children = new List<Object>();
        public int ChildCount => Children.Count;
    }

    public class MountController : MonoBehaviour
    {
        public object MountConfigs;

        public void Init(object mountConfigs) => MountConfigs = mountConfigs;
    }

    public static class GameObjectFactory
    {
        public static T Instantiate<T>(T prefab, Vector3 position, Quaternion rotation) where T : Object =>
            Object.Instantiate(prefab, position, rotation);
    }

    /// <summary>
    /// Prefab references, settings and level data the plane delivery uses.
    /// </summary>
    public class UnitMonoRefs
    {
        public MountController MountControllerMono;
    }

    public class UnitConfigs
    {
        public float DeliverWorldItemInterval = 0.5f;
    }

    public class UnitLevelData
    {
        public object PlaneItemHolderRemoteVo;
    }

    public enum AirportHqBuildingType
    {
        Main
    }
}
