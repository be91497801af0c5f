/*
 * Plays a short upgrade pop on a tent. It snaps the tent back to the pose captured in Awake,
 * enlarges it, then tweens the scale back down.
 */
using DG.Tweening;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class TentBuildingUpgradeAnimation : MonoBehaviour, IUpgradeAnimation
    {
        private Vector3 _awakeScale;
        private Vector3 _awakeLocalPos;
        private Vector3 _awakeLocalRot;


        /// <summary>
        /// Caches the resting pose once, so repeated plays always return to the same position,
        /// rotation and scale.
        /// </summary>
        private void Awake()
        {
            _awakeScale = transform.localScale;
            _awakeLocalPos = transform.localPosition;
            _awakeLocalRot = transform.localEulerAngles;
        }

        /// <summary>
        /// Pops the tent up from its resting pose and settles it back.
        /// </summary>
        public void Play()
        {
            // Stops tweens already running on this transform, so a second call cannot fight the
            // first.
            transform.DOKill();
            transform.localPosition = _awakeLocalPos;
            transform.localEulerAngles = _awakeLocalRot;
            // With a resting scale of 1, the tent starts at 1.2 and OutBack eases it to 1 in 0.3 s
            // with a slight overshoot.
            transform.localScale = _awakeScale * 1.2f;
            transform.DOScale(_awakeScale, 0.3f).SetEase(Ease.OutBack);
        }
    }
}
