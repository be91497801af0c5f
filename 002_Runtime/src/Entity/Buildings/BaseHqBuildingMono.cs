using MVC.Base.Runtime.Abstract.Function;
using Runtime.Data.ValueObject;
using Runtime.Entity.Animations;
using Runtime.Entity.CurrencyStacker;
using Runtime.Manager;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    /// <summary>
    /// Shared base for pooled HQ buildings; each subclass supplies where its HqBuildingVo is
    /// stored.
    /// </summary>
    public abstract class BaseHqBuildingMono : BaseEntityMono, IPoolable
    {
        public bool refreshSameVisualWhenUpdated, autoFindParticlesToPlay;
        public Transform[] levelVisualRoots;
        public BaseCurrencyStacker baseBaseCurrencyStacker;
        
        /// <summary>
        /// Read-only view over hqBuildingVo, so the entity value and the HQ value are always the
        /// same object.
        /// </summary>
        public override BaseGameEntityVo baseGameEntityVo {
            get { return hqBuildingVo; }
        }
        public abstract HqBuildingVo hqBuildingVo { get;  protected set; }
        public string PoolKey { get; set; }

        /// <summary>
        /// The level step whose cost is shown now, and whether the world canvases are shown.
        /// </summary>
        public int shownCostLevelIncrement { get; private set; }
        public bool worldCanvasesActive { get; private set; } = true;

        /// <summary>
        /// Sets the payment step reached; the building level itself is raised by the upgrade
        /// command.
        /// </summary>
        public void Upgrade(int upgradeLevel, int hqLevel)
        {
            hqBuildingVo.UpgradeLevel = upgradeLevel;
            OnUnitVoUpdated();
        }

        public void ShowCostWithArrow(int levelIncrement = 0) => shownCostLevelIncrement = levelIncrement;

        public void ActiveHqBuildingWithWorldCanvases() => worldCanvasesActive = true;

        public void DeActiveHqBuildingWithWorldCanvases() => worldCanvasesActive = false;


        protected virtual void OnEnable()
        {
        }

        /// <summary>
        /// Order matters: the vo is bound to this object first, then the typed property is set, then OnUnitVoSet
        /// runs so overrides see a bound value.
        /// </summary>
        public override void SetVo(BaseGameEntityVo baseGameEntityVo)
        {
            baseGameEntityVo.gameObjectRef = gameObject;
            // Casts to HqBuildingVo; a non-HQ value throws InvalidCastException here.
            hqBuildingVo = (HqBuildingVo) baseGameEntityVo;
            
            OnUnitVoSet(baseGameEntityVo);
        }
        
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
        }
        
        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
            // The building stands while visible, with the visual of its level.
            gameObject.SetActive(hqBuildingVo.buildingStatsVo.shouldBeVisible);
            for (var i = 0; i < levelVisualRoots.Length; i++) levelVisualRoots[i].gameObject.SetActive(i == hqBuildingVo.HqLevel);
            OnBaseEntityVoUpdated?.Invoke();
        }


        public override void TakeDamage(int amount)
        {
        }

        public override void Heal(int amount)
        {
        }

        public virtual void OnGetFromPool()
        {
        }

        public virtual void OnReturnFromPool()
        {
        }
        
        
    }
}
