using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.CurrencyStacker;
using Runtime.Enums;
using Runtime.Manager;
using Runtime.Signals;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Runtime.Entity.Buildings
{
    public class MountHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] public  MountBuildingVo              mountBuildingVo;
        [SerializeField] private List<MountVisualMap>         mountVisualMaps;
        public                   float                        spawnMountDistance;
        /// <summary>
        /// Weapon mounts of the building, the weapon it gives now, how fast its damage grows, and
        /// the object of the mount.
        /// </summary>
        public List<object> LocalMountVoList = new List<object>();
        public CoinTextPool _playerHoldingCoinTextPool = new CoinTextPool();

        /// <summary>
        /// The price of the mount the building offers at its level.
        /// </summary>
        public float GetPriceResult() => mountBuildingVo.GetClampedMountPriceForCurrentBuildingLevel();
        public float GrowthFactor = 1f;
        public GameObject MountGO;
        public string GetCurrentActiveWeapon() => (LocalMountVoList.Find(m => !((MountVo)m).IsAttackingOnce) as MountVo)?.MountId;

        [Header("Purchase")] 
        public BaseCurrencyStacker purchaseMountCurrencyStacker;

        [Serializable]
        private struct MountVisualMap
        {
            public MountType mountType;
            public GameObject visualRoot;
        }

        public override HqBuildingVo hqBuildingVo
        {
            get => mountBuildingVo;
            protected set => mountBuildingVo = value as MountBuildingVo;
        }

        #region BaseEntityVo
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            base.OnUnitVoSet(baseGameEntityVo);
            SetMountPurchaseAreaEnabled();
            SetMountVisualActive();
        }

        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
            SetMountPurchaseAreaEnabled();
            SetMountVisualActive();
        }
        #endregion

        void SetMountPurchaseAreaEnabled()
        {
            var isMountItemEnabled = !mountBuildingVo.isMountPresent;
            purchaseMountCurrencyStacker.enabled = isMountItemEnabled;
        }
        
        void SetMountVisualActive()
        {
            foreach (var mountVisualMap in mountVisualMaps)
            {
                var isMountActive       = mountVisualMap.mountType == mountBuildingVo.GetClampedMountForCurrentBuildingLevel();
                mountVisualMap.visualRoot.SetActive(isMountActive);
            }
        }

        void OnDrawGizmos()
        {
            foreach (var mountVisualMap in mountVisualMaps)
            {
                var isMountActive = mountVisualMap.mountType == mountBuildingVo.GetClampedMountForCurrentBuildingLevel();
                if (isMountActive)
                {
                    var itemVo         = CashController.Instance.GetMountItemVo(mountVisualMap.mountType);

                    Gizmos.color = Color.cyan;
                    Gizmos.DrawWireSphere(mountVisualMap.visualRoot.transform.TransformPoint(itemVo.standOffset), 1f);
#if UNITY_EDITOR
                    UnityEditor.Handles.Label(mountVisualMap.visualRoot.transform.TransformPoint(itemVo.standOffset) + new Vector3(0,1,0), mountVisualMap.mountType.ToString());
#endif
                    break;
                }
            }
        }
    }
}
