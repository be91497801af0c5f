/*
 * Keeps a unit's weapons under one grab-source transform and switches which one is shown. Awake
 * parents every mapped weapon to the grab source, finding it by name if it is unassigned, then
 * selects the default weapon. EnableWeapon later swaps the active weapon or, for maps without a
 * weapon component, toggles plain object lists. Callers can also hide or show the current weapon
 * and aim the grab source at a target.
 */
using System.Linq;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Extensions;
using UnityEngine;

namespace Runtime.Entity.Weapons
{
    public class WeaponList : MonoBehaviour
    {
        /// <summary>
        /// Rows are looked up by casting a WeaponType to int, so each row's position must equal its
        /// type's enum value; the lookup does not read the row's weaponType field.
        /// </summary>
        [SerializeField] private WeaponMap[] weaponMaps;

        public WeaponType defaultWeapon;

        public BaseWeapon currentSelectedWeapon { get; private set; }
        
        [SerializeField]
        private Transform weaponGrabSource;

        private int _lastSelectedWeaponIndex;

        private void AutoFindWeaponGrabSource()
        {
            // The first name match from FindDescendants is taken, and the field stays null when
            // nothing matches.
            var grabSources = transform.FindDescendants(x => x.name.Contains("WeaponGrabSource"));
            weaponGrabSource = grabSources.FirstOrDefault();
        }

        private void SetWeaponParents()
        {
            // ReSharper disable once InvertIf
            if (weaponGrabSource)
            {
                for (var index = 0; index < weaponMaps.Length; index++)
                {
                    var map = weaponMaps[index];
                    var baseWeapon = map.baseWeapon;
                    var weaponTransform = baseWeapon.transform;
                    // Each weapon is placed at the grab source's origin with identity rotation and
                    // unit scale, so it follows the grab point exactly.
                    weaponTransform.parent = weaponGrabSource;
                    weaponTransform.localPosition = Vector3.zero;
                    weaponTransform.localRotation = Quaternion.identity;
                    weaponTransform.localScale = Vector3.one;
                }
            }
            else
            {
                // The recursive call happens only after a grab source is found, so it runs the
                // parenting branch once. With no match, the weapons keep their current parents.
                AutoFindWeaponGrabSource();
                if (weaponGrabSource) SetWeaponParents();
            }
        }
        
        /// <summary>
        /// Parenting runs first because EnableWeapon toggles the grab source's children.
        /// </summary>
        private void Awake()
        {
            SetWeaponParents();
            EnableWeapon(defaultWeapon);
        }

        public void HideCurrentWeapon()
        {
            foreach (Transform child in weaponGrabSource) 
                child.gameObject.SetActive(false);
        }

        public void ShowCurrentWeapon()
        {
            var selectedWeapon = this.currentSelectedWeapon;
            // When no weapon component is selected, the grab source's first child is shown
            // instead.
            var weaponObject = selectedWeapon == null ? weaponGrabSource.GetChild(0).gameObject : selectedWeapon.gameObject;
            weaponObject.SetActive(true);
        }

        public void EnableWeapon(WeaponType weaponType)
        {
            // For example, a WeaponType whose value is 2 selects weaponMaps[2].
            var index = (int)weaponType;
            var selectedWeapon = weaponMaps[index];
            
            this.currentSelectedWeapon = selectedWeapon.baseWeapon;
            _lastSelectedWeaponIndex = index;

            var weaponObject = selectedWeapon.baseWeapon == null ? null : selectedWeapon.baseWeapon.gameObject;
            
            // Maps without a weapon component switch object lists instead. Every list across all
            // maps is turned off, then the selected list is turned on, so objects shared between
            // lists end up on.
            if (weaponObject == null)
            {
                foreach (var map in weaponMaps)
                foreach (var go in map.weaponObjectsToEnable)
                    go.SetActive(false);
                
                   
                    foreach (var go in selectedWeapon.weaponObjectsToEnable)
                        go.SetActive(true);
            }
            else
            {
                // All children of the grab source are hidden first, then the chosen weapon object
                // is activated.
                foreach (Transform child in weaponGrabSource)
                {
                    var go = child.gameObject;
                    
                    go.SetActive(false);
                }
                weaponObject.SetActive(true);
            }
        }

        /// <summary>
        /// The preset index is cast straight to WeaponType, so preset numbers follow both the enum
        /// and the weaponMaps order.
        /// </summary>
        public void PlayerChangeWeaponPreset(int presetIndex) => EnableWeapon((WeaponType)presetIndex);

        /// <summary>
        /// Points the weapons at the target, or back to rest without one.
        /// </summary>
        public void UpdateWeaponRotation(BaseUnitMono target)
        {
            // LookAt turns the whole grab source and every weapon under it. Without a target, the
            // local rotation resets to match the parent.
            if (target) weaponGrabSource.LookAt(target.transform);
            else weaponGrabSource.localRotation = Quaternion.identity;
        }

        [System.Serializable]
        private struct WeaponMap
        {
            public GameObject[] weaponObjectsToEnable;
            public BaseWeapon baseWeapon;
            public WeaponType weaponType;
        }
    }
}
