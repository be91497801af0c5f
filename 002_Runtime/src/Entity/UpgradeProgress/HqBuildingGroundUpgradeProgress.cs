/*
 * Drives a rectangle progress view from the parent HQ building's progress toward its next level.
 * On enable it resolves the building, subscribes to the building's value-object update event and
 * fills the view with the current ratio. Each update event repeats that subscribe-and-fill.
 * Disable unsubscribes and empties the view.
 */
using Runtime.Extensions;
using Runtime.Entity.Animations;
using Runtime.Entity.Buildings;
using Runtime.Enums;
using Runtime.Manager.Statistic;
using UnityEngine;

namespace Runtime.Entity.UpgradeProgress
{
    public class HqBuildingGroundUpgradeProgress : MonoBehaviour
    {
        [SerializeField]
        private BaseHqBuildingMono baseHqBuildingMono;
        /// <summary>
        /// Keeps an inspector-assigned building and searches this object and its ancestors only
        /// when the field is empty.
        /// </summary>
        private void AutoFind()
        {
            if (baseHqBuildingMono == null)
                baseHqBuildingMono = GetComponentInParent<BaseHqBuildingMono>();
        }
        
        [SerializeField]
        private RectangleProgress rectangleProgress;
        
        /// <summary>
        /// Set by the full set-up an enable runs and cleared on disable, so the next enable subscribes again.
        /// </summary>
        private bool _hasInited;

        public void Validate()
        {
            AutoFind();
        }

        private void OnEnable()
        {
            // The building must be resolved before OnVoSet or UpdateProgress read it.
            Validate();
            if (_hasInited == false)
            {
                _hasInited = true;
                OnVoSet();
            }
            else
            {
                UpdateProgress();
            }
        }

        private void OnDisable()
        {
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            // The progress view is emptied on every disable, not only on destroy.
            rectangleProgress.Fill(0f);
            Remove();
        }

        private void Init()
        {
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // The ratio is read fresh from the building's value object on each refresh, so the
            // fill follows whatever data the building currently holds.
            rectangleProgress.Fill(baseHqBuildingMono.hqBuildingVo.NextLevelProgressRatio());
        }

        private void Remove()
        {
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            _hasInited = false;
        }
        
        private void OnCurrencyAdd(Data.ValueObject.Wrapper.CurrencyVo currencyVo, CurrencyType currencyType,
            Data.ValueObject.Wrapper.TransformVo transformVo, CurrencySource currencySource)
        {
            UpdateProgress();
        }

        private void OnBaseEntityVoUpdated()
        {
            OnVoSet();
        }
        
        private void OnVoSet()
        {
            // Removing before adding keeps a single handler, because this runs on every update
            // event as well as on first enable; removing a handler that is not attached does
            // nothing.
            baseHqBuildingMono.OnBaseEntityVoUpdated -= OnBaseEntityVoUpdated;
            baseHqBuildingMono.OnBaseEntityVoUpdated += OnBaseEntityVoUpdated;
            Init();
        }
    }
}
