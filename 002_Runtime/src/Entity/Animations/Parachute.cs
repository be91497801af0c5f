using DG.Tweening;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class Parachute : MonoBehaviour
    {
        // Fields
        [SerializeField] private SkinnedMeshRenderer _skinnedMeshRenderer; // 0x18
        /// <summary>
        /// Kept so Open or Close can replace a tween that is still running.
        /// </summary>
        private Tween _tween; // 0x20

        // RVA: 0xAAD938 Offset: 0xAAD938 VA: 0xAAD938
        public void Open(float duration)
        {
            gameObject.SetActive(true);
            _tween?.Kill();
            _tween = DOTween.To(value => _skinnedMeshRenderer.SetBlendShapeWeight(0, value), 100, 0, duration);
        }

        // RVA: 0xAADA2C Offset: 0xAADA2C VA: 0xAADA2C
        public void Close(float duration)
        {
            _tween?.Kill();
            _tween = DOTween.To(value => _skinnedMeshRenderer.SetBlendShapeWeight(0, value), 0, 100, duration)
                .OnComplete(() => gameObject.SetActive(false));
        }
    }
}
