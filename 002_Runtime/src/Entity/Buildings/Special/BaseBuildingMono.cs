/*
 * A poolable building entity that stores its BuildingVo in SetVo, points the vo back at this
 * GameObject and then calls OnUnitVoSet. Its damage, heal, update and pool hooks do nothing here,
 * so subclasses override the ones they need.
 */
using MVC.Base.Runtime.Abstract.Function;
using Runtime.Data.ValueObject;

namespace Runtime.Entity.Buildings.Special
{
    public class BaseBuildingMono : BaseEntityMono, IPoolable
    {
        private BuildingVo _buildingVo;
        
        public override BaseGameEntityVo baseGameEntityVo => _buildingVo;

        public override void SetVo(BaseGameEntityVo baseGameEntityVo)
        {
            // A vo that is not a BuildingVo throws InvalidCastException here, before any state
            // changes.
            _buildingVo = (BuildingVo)baseGameEntityVo;
            // This is linked before OnUnitVoSet, so overrides can already rely on gameObjectRef.
            _buildingVo.gameObjectRef = gameObject;

            OnUnitVoSet(baseGameEntityVo);
        }

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
        }

        public override void OnUnitVoUpdated()
        {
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
        
        /// <summary>
        /// Key under which a pool files this instance; it is stored as given and never set here.
        /// </summary>
        public string PoolKey { get; set; }
    }
}
