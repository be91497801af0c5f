using DG.Tweening;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Upgrade animation for a tent building, started through IUpgradeAnimation.Play.
    /// </summary>
    public class TentBuildingUpgradeAnimation : MonoBehaviour, IUpgradeAnimation
    {
        private Vector3 _awakeScale;
        private Vector3 _awakeLocalPos;
        private Vector3 _awakeLocalRot;


        private void Awake()
        {
        }

        public void Play()
        {
        }
    }
}
