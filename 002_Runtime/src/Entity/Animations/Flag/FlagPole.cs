/*
 * Moves a flag pole's progress toward a target at a capped speed each frame, and swaps both
 * renderers to a second material once the progress nears the top. Enabling the object resets the
 * progress and restores the default material. Success particles can be played separately.
 */
using Runtime.Data.UnityObject;
using UnityEngine;

namespace Runtime.Entity.Animations.Flag
{
    public class FlagPole : MonoBehaviour
    {
    #region Variables

        /// <summary>
        /// Runs from 0 to 1 and is read through animProgress.
        /// </summary>
        private float _animationProgress;

        [SerializeField] private Transform flagPointA;
        [SerializeField] private Transform flagPointB;
        [SerializeField] private Material defaultMaterial;
        [SerializeField] private Material switchMaterial;
        [SerializeField] private MeshRenderer meshRenderer;
        [SerializeField] public MeshRenderer requiredRankMeshRenderer;
        public ParticleSystem[] successParticles;

        [SerializeField] private CD_SoundList _cdSoundList;
        [SerializeField] private AudioSource successAudio;
        [SerializeField] private AudioSource flagAudio;

        private float _lastAnimUpdateTime;

        /// <summary>
        /// Makes the material swap happen only once until ResetAnimValues clears it.
        /// </summary>
        private bool _hasSetEnemyFlag;

    #endregion


    #region Custom Methods

        public void PlaySuccessParticles()
        {
            foreach (var particle in successParticles)
            {
                particle.Play();
            }
        }


    #endregion


    #region Flag Pole Methods

        public float animProgress =>
            _animationProgress;

        private void OnEnable()
        {
            ResetAnimValues();
            // Clears property block overrides before setting the default material, so a re-enabled
            // pole shows none of its earlier look.
            meshRenderer.SetPropertyBlock(null);
            requiredRankMeshRenderer.SetPropertyBlock(null);
            meshRenderer.material = defaultMaterial;
            requiredRankMeshRenderer.material = defaultMaterial;
        }

        public void ResetAnimValues()
        {
            _hasSetEnemyFlag = false;
            _animationProgress = 0f;
            _lastAnimUpdateTime = 0f;
        }

        private void TestFlagAnim()
        {
            // Feeds 1441 random targets within one frame, each moving progress at most 20 ×
            // deltaTime.
            for (var i = 0; i <= 1440; i++)
            {
                var randomVal = Random.Range(0f, 1f);
                FlagPoleAnimationUpdate(randomVal);
            }
        }

        public void FlagPoleAnimationUpdate(float targetProgress)
        {
            var clampedVal = Mathf.Clamp01(targetProgress);
            // Speed is 20 per second over a 0–1 range: at 60 fps a step is about 0.33, so a full
            // rise takes about three frames.
            _animationProgress = Mathf.MoveTowards(_animationProgress, clampedVal,
                20f * Time.deltaTime);


            // Once progress reaches 0.97, both renderers take switchMaterial; a later drop in
            // progress does not switch them back.
            if (_animationProgress >= 0.97f && !_hasSetEnemyFlag)
            {
                _hasSetEnemyFlag = true;
                meshRenderer.material = switchMaterial;
                requiredRankMeshRenderer.material = switchMaterial;
            }
        }

    #endregion
    }
}
