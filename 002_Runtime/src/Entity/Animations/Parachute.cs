/*
 * Opens and closes a parachute by tweening blend shape 0 of its mesh. Opening runs the weight from
 * 100 to 0; closing runs it back to 100 and then deactivates the object.
 */
using DG.Tweening;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class Parachute : MonoBehaviour
    {
        [SerializeField] private SkinnedMeshRenderer _skinnedMeshRenderer;
        private Tween _tween;

        public void Open(float duration)
        {
            gameObject.SetActive(true);
            // Killing the running tween stops a pending close from deactivating the parachute
            // after it has been reopened.
            _tween?.Kill();
            _tween = DOTween.To(value => _skinnedMeshRenderer.SetBlendShapeWeight(0, value), 100, 0, duration);
        }

        public void Close(float duration)
        {
            _tween?.Kill();
            _tween = DOTween.To(value => _skinnedMeshRenderer.SetBlendShapeWeight(0, value), 0, 100, duration)
                .OnComplete(() => gameObject.SetActive(false));
        }
    }
}
