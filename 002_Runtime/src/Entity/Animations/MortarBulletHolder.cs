/*
 * Hides the mortar visual when the hit particle plays and shows it again whenever the object is
 * enabled, so a reused bullet reappears.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class MortarBulletHolder : BulletHolder
    {
        [SerializeField] private Transform mortarVisualRoot;

        private void OnEnable() => mortarVisualRoot.gameObject.SetActive(true);

        public override void PlayHitParticle()
        {
            mortarVisualRoot.gameObject.SetActive(false);
            base.PlayHitParticle();
        }
    }
}
