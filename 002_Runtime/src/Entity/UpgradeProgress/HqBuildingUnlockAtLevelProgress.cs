/*
 * Switches an HQ building between a locked look and an unlocked look based on its stats'
 * shouldBeUnlocked flag. UpdateVisuals is public and does this work when it is called with a rank
 * texture. Enable and disable only manage the subscription to the building's update event, and
 * that handler re-subscribes.
 */
using Runtime.Entity.Buildings;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.UpgradeProgress
{
    public class HqBuildingUnlockAtLevelProgress : MonoBehaviour
    {
        [SerializeField]
        private BaseHqBuildingMono baseHqBuildingMono;
        [SerializeField]
        private MeshRenderer rankMesh;
        [SerializeField]
        private GameObject unlockedRoot;
        [SerializeField]
        private GameObject lockedRoot;
        
        private bool _hasInited;
        
        
        public void Validate()
        {
            if (baseHqBuildingMono == null)
                baseHqBuildingMono = GetComponentInParent<BaseHqBuildingMono>();
        }

        public void UpdateVisuals(Texture rankTexture)
        {
            // When the value object is missing, the method logs the error against the building
            // object and returns early, leaving all visuals unchanged.
            var entityVo = baseHqBuildingMono.hqBuildingVo;
            if (entityVo == null)
            {
                Debug.LogError("Hq Building Vo is null", baseHqBuildingMono);
                return;
            }

            var isUnlockRequirementsOpen = entityVo.buildingStatsVo.shouldBeUnlocked;
            // Renderers under lockedRoot are fetched again on each call and switched on only while
            // the building is locked, in addition to the root toggles below.
            var lockedRenderers = lockedRoot.GetComponentsInChildren<Renderer>();
            for (var index = 0; index < lockedRenderers.Length; index++)
            {
                var lockedRenderer = lockedRenderers[index];
                lockedRenderer.enabled = !isUnlockRequirementsOpen;
            }
            
            if (isUnlockRequirementsOpen == false)
            {
                // Reading Renderer.material gives this renderer its own material instance, so the
                // rank texture does not reach other objects that share the material. The texture
                // is set only while locked.
                var mat = rankMesh.material;
                mat.mainTexture = rankTexture;
                rankMesh.material = mat;
            }
            
            // Exactly one root ends up active: the locked root when shouldBeUnlocked is false, the
            // unlocked root when it is true.
            lockedRoot.SetActive(isUnlockRequirementsOpen == false);
            unlockedRoot.SetActive(isUnlockRequirementsOpen);
        }

        private void OnEnable()
        {
            Validate();
            // The update subscription is made on the first enable and again on each enable after
            // OnDisable removed it.
            if (_hasInited == false)
            {
                _hasInited = true;
                OnVoSet();
            }
        }
        
        private void OnDisable()
        {
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            _hasInited = false;
        }
        
        private void OnBaseEntityVoUpdated()
        {
            OnVoSet();
        }
        
        /// <summary>
        /// Remove-then-add keeps one handler, since the handler itself calls this method on each
        /// update.
        /// </summary>
        private void OnVoSet()
        {
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            baseHqBuildingMono.OnBaseEntityVoUpdated += OnBaseEntityVoUpdated;
        }
    }
}
