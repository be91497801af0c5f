using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Mortar shell holder; hit effects also use the mortar's visual root.
    /// </summary>
    public class MortarBulletHolder : BulletHolder
    {
        // Fields
        [SerializeField] private Transform mortarVisualRoot; // 0x20

        // RVA: 0xB31A5C Offset: 0xB31A5C VA: 0xB31A5C
        private void OnEnable() => mortarVisualRoot.gameObject.SetActive(true);

        // RVA: 0xB31A8C Offset: 0xB31A8C VA: 0xB31A8C Slot: 4
        public override void PlayHitParticle()
        {
            mortarVisualRoot.gameObject.SetActive(false);
            base.PlayHitParticle();
        }

        // RVA: 0xB31AD0 Offset: 0xB31AD0 VA: 0xB31AD0
        public MortarBulletHolder() : base() { }
    }
}
