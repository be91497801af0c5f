using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Runtime.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Animations;
using Runtime.Entity.CurrencyStacker;
using Runtime.Extensions;
using Runtime.Manager;
using Runtime.Utility;
using TMPro;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    /// <summary>
    /// Ammo building: the grey tags paid in (buildingCurrency) are pressed into batches of ammo
    /// (buildingAmmoCount), which countText shows; the visual tiers parse that text back to an int.
    /// </summary>
    public class AmmoHqBuildingMono : BaseHqBuildingMono
    {
        [SerializeField] private MeshRenderer[] ammoVisuals;
        /// <summary>
        /// Each ammo visual's scale before its first move, which every move puts back.
        /// </summary>
        private readonly Dictionary<MeshRenderer, Vector3> ammoOriginalScales = new Dictionary<MeshRenderer, Vector3>();
        [SerializeField] private Material[] ammoMaterials;
        [SerializeField] private GameObject variablesRoot;
        [SerializeField] private TextMeshPro countText;
        [SerializeField] private GameObject pfCoinTagRef;
        private List<GameObject> tagVisuals;
        /// <summary>
        /// The tags lying at the stack point, one for each paid tag the press has not taken yet.
        /// </summary>
        private readonly Queue<GameObject> pileTags = new Queue<GameObject>();
        [SerializeField] private Transform stackPointA;
        [SerializeField] private Transform stackPointB;
        /// <summary>
        /// The setter casts to AmmoBuildingVo, so setting any other HqBuildingVo subtype throws
        /// InvalidCastException.
        /// </summary>
        public override HqBuildingVo hqBuildingVo
        {
            get => ammoBuildingVo;
            protected set => ammoBuildingVo = (AmmoBuildingVo)value;
        }
        public AmmoBuildingVo ammoBuildingVo;
        [SerializeField] private Transform animationStartRefPoint;
        [SerializeField] private Transform pressStick;
        [SerializeField] private Transform press;
        public float[] weaponGenerateTime;
        public int[] maxTagCapacity;
        public int[] maxWeaponCapacity;
        /// <summary>
        /// The weapon the player carries at each level of the building.
        /// </summary>
        public Runtime.Enums.WeaponType[] playerWeaponPerLevel;


        private void Awake()
        {
            StartCoroutine(TempUpdateRoutine());
        }

        /// <summary>
        /// Whether it serves more than one combat, and whether it is producing.
        /// </summary>
        public bool IsMultiCombat;
        public bool IsActive = true;

        /// <summary>
        /// The stack it draws grey tags from (the player's, while he stands in its zone), and the
        /// tags paid in.
        /// </summary>
        public Runtime.Entity.Stack.CurrencyStack AttachedProductionStack;
        public PaidTagStack AttachedPlayerCollectableStack => new PaidTagStack(this);

        /// <summary>
        /// The grey tags paid in (buildingCurrency), up to the capacity of the building's level.
        /// </summary>
        public class PaidTagStack
        {
            private readonly AmmoHqBuildingMono _building;

            public PaidTagStack(AmmoHqBuildingMono building) => _building = building;

            public int Count => _building.ammoBuildingVo.buildingCurrency;
            public int Capacity => _building.maxTagCapacity[_building.ammoBuildingVo.HqLevel];

            /// <summary>
            /// Each tag flies in from where it was drawn and is one more tag for the press.
            /// </summary>
            public void AttachWithAnimation(TransformVo[] tags, float duration)
            {
                foreach (var tag in tags) _building.TempAddGreyTag(tag);
            }
        }

        /// <summary>
        /// Looks for colliders of the mask within the distance under the building; result is the
        /// height of the lowest point among them relative to the building, and false when there is none.
        /// </summary>
        public bool TryNonAllocRaycast(out float result, float distance, int layerMask)
        {
            result = 0f;
            var hits = Physics.OverlapSphere(transform.position, distance, layerMask);
            if (hits.Length == 0) return false;
            foreach (var hit in hits) result = Mathf.Min(result, hit.bounds.min.y - transform.position.y);
            return true;
        }

        public bool TempHasCapacity()
        {
            // A tag to press and room for the ammo of this level.
            return ammoBuildingVo.buildingCurrency > 0 && ammoBuildingVo.buildingAmmoCount < maxWeaponCapacity[ammoBuildingVo.HqLevel];
        }

        private IEnumerator TempUpdateRoutine()
        {
            // Runs on realtime waits, so it keeps ticking while timeScale is zero.
            var duration = 0.6f;
            var durationSeconds = new WaitForSecondsRealtime(duration);
            int currentIndex = 0;
            while (true)
            {
                if (TempHasCapacity())
                {
                    DoGrabCoinAnimation(.6f);
                    // Each tick presses one tag into a batch, at the pace of the building's level.
                    ammoBuildingVo.buildingCurrency--;
                    while (pileTags.Count > ammoBuildingVo.buildingCurrency) Destroy(pileTags.Dequeue());
                    ammoBuildingVo.buildingAmmoCount += ammoBuildingVo.batchValue;
                    OnUnitVoUpdated();
                    durationSeconds.waitTime = weaponGenerateTime[ammoBuildingVo.HqLevel];
                    // The ammo animation lands 4.9 s after each grab, so with a shorter tick several
                    // delayed calls are in flight at once.
                    DOVirtual.DelayedCall(4.9f, () =>
                    {
                        DoAmmoMoveAnimation(1f, 0.1f);
                        currentIndex++;
                    });
                }

                yield return durationSeconds;
            }
        }

        private void DoGrabCoinAnimation(float duration)
        {
            countText.transform.DOScale(1.3f, duration).SetEase(Ease.OutFlash);
            var currency = Instantiate(pfCoinTagRef, transform);
            currency.gameObject.SetActive(true);
            currency.transform.DOScale(currency.transform.localScale * 1.2f, duration).SetEase(Ease.InOutQuad)
                .SetDelay(0.1f);
            currency.transform.DOMove(transform.position + transform.TransformDirection(Vector3.forward),
                duration / 2).OnComplete(() =>
            {
                currency.transform.DOScale(currency.transform.localScale / 1.2f, duration).SetEase(Ease.OutBack)
                    .SetDelay(0.1f);
                currency.transform.DOMove(animationStartRefPoint.position, duration)
                    .OnComplete(() => { Destroy(currency.gameObject); });
            });
        }

        /// <summary>
        /// part1 and part2 are not read; timings are fixed below.
        /// </summary>
        private void DoAmmoMoveAnimation(float part1, float part2)
        {
            var ammo = ammoVisuals.GetRandomFromArray();
            ammo.gameObject.SetActive(true);
            // The original position is captured before the move so the pooled visual can be put
            // back after reaching the press.
            var ammoOriginalPos = ammo.transform.position;
            if (!ammoOriginalScales.TryGetValue(ammo, out var ammoOriginalScale)) ammoOriginalScales[ammo] = ammoOriginalScale = ammo.transform.localScale;
            ammo.transform.DOScale(ammo.transform.localScale * 0.62f, 0.1f);
            ammo.transform.DOMove(press.position, 0.5f).SetDelay(0.5f).OnComplete(() =>
            {
                ammo.transform.position = ammoOriginalPos;
                // Back to the size it had before its first move, also when a move still running shrank it.
                ammo.transform.DOScale(ammoOriginalScale, 0.1f);
                ammo.gameObject.SetActive(false);
                var textOriginalScale = countText.transform.localScale;
                countText.transform.DOScale(1.3f, 0.2f).SetEase(Ease.OutSine).OnComplete(()=>
                {
                    UpdateAmmoVisuals();
                    countText.transform.DOScale(textOriginalScale,0.2f).SetEase(Ease.OutSine);
                });
            });
            // The stick swings to zero after 0.4 s and snaps back to -90 in 0.1 s, finishing near
            // the 0.5 s delayed press arrival.
            pressStick.transform.DOLocalRotate(Vector3.zero, 0.4f).SetDelay(0.4f).OnComplete(() =>
            {
                pressStick.transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 0.1f);
            });
        }

        public void TempUpdateCoins()
        {
        }


        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            base.OnUnitVoSet(baseGameEntityVo);
            // Set again after the base class has assigned it, so the subclass cast runs on this
            // path too.
            hqBuildingVo = (HqBuildingVo)baseGameEntityVo;
            FindPressTransforms();
        }

        /// <summary>
        /// Loads the press and mechanism prefabs from Resources each call; calling twice spawns
        /// duplicates and repoints press and pressStick to the newest ones.
        /// </summary>
        private void FindPressTransforms()
        {
            press = Instantiate(Resources.Load<GameObject>("FBX/Modular_Barracks_Ammo_Station/RealPress"),
                this.transform).transform;
            press.localPosition = new Vector3(-0.2673344f, 3.159119f, 0.7256312f);
            var mechanic = Instantiate(Resources.Load<GameObject>("FBX/Modular_Barracks_Ammo_Station/RealAnim"),
                this.transform).transform;
            mechanic.localPosition = Vector3.zero;
            mechanic.localRotation = Quaternion.Euler(-90, 0, 0);
            // Press_Stick must exist under this transform once RealAnim is instantiated, or
            // pressStick is null and later tweens fail.
            pressStick = FindChildRecursive(this.transform, "Press_Stick");
            pressStick.localEulerAngles = new Vector3(-90f, 0, 0);
        }

        private static Transform FindChildRecursive(Transform root, string childName)
        {
            return root.FindDescendants(child => child.name == childName).FirstOrDefault();
        }

        private void GenerateTagVisuals()
        {
            // Builds only once and only after a value object is bound.
            if (tagVisuals is not null || baseGameEntityVo is null) return;
            tagVisuals = new List<GameObject>();

            pfCoinTagRef.gameObject.SetActive(false);

            // One hidden tag per unit level; level 0 or below creates none.
            for (int i = 0; i < hqBuildingVo.buildingStatsVo.buildingLevel; i++)
            {
                var newTag = Instantiate(pfCoinTagRef, variablesRoot.transform);
                newTag.gameObject.SetActive(false);
                newTag.transform.localScale = pfCoinTagRef.transform.localScale * 0.5f;
                tagVisuals.Add(newTag);
            }
            // Resets the stock to 1 rather than 0.
            countText.text = "1";
        }

        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
            countText.text = ammoBuildingVo.buildingAmmoCount.ToString();
        }

        public void TempAddGreyTag(TransformVo positionToCopy, bool isInstant = false)
        {
            // Each delivered tag is one more tag for the press.
            ammoBuildingVo.buildingCurrency++;
            if (!isInstant) AnimateAddedCurrency(positionToCopy);
        }

        private void AnimateAddedCurrency(TransformVo from)
        {
            var duration = 0.3f;
            // Picks either side of stackPointB at random, then scatters by up to 1.5 vertically
            // and 2.5 along z.
            var targetSide = UnityEngine.Random.Range(0, 2) == 0 ? stackPointB.right : -stackPointB.right;
            var target = targetSide + stackPointB.position +
                         new Vector3(0f, UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-2.5f, 2.5f));


            var fromPos = (Vector3)from.position;

            var currency = Instantiate(pfCoinTagRef, transform);
            currency.gameObject.SetActive(true);
            // Position is captured before moving to fromPos so the copy is back at its spawn point
            // as it goes.
            var originalPos = currency.transform.position;
            currency.transform.position = fromPos;
            currency.transform.DOMove(target, duration).onComplete += () =>
            {
                AddGreyTag(new TransformVo(target, transform.rotation, Vector3.one));
                Destroy(currency.gameObject);
                currency.transform.position = originalPos;
            };
        }

        private void AddGreyTag(TransformVo positionToCopy)
        {
            // With cap 1 the divisions leave scale at one.
            const int cap = 1;
            var newTag = Instantiate(pfCoinTagRef, transform).gameObject;
            newTag.gameObject.SetActive(false);
            newTag.transform.SetPositionAndRotation(positionToCopy.position, positionToCopy.rotation);
            // Kills any tweens carried over so the set position and scale stay put.
            newTag.transform.DOKill();
            var localScale = Vector3.one;
            localScale.x /= cap;
            localScale.y /= cap;
            localScale.z /= cap;
            newTag.transform.localScale = localScale;
            newTag.SetActive(true);
            // A tag the press took while this one flew in leaves the pile at once.
            pileTags.Enqueue(newTag);
            while (pileTags.Count > ammoBuildingVo.buildingCurrency) Destroy(pileTags.Dequeue());
        }

        public void UpdateAmmoVisuals()
        {
            // Tiers: 14 to 67 shows visual 0, 68 to 120 visual 1, 121 and up visual 2; 13 or less
            // hides all. Needs at least three ammoVisuals.
            var currentNumeric = int.Parse(countText.text);
            if (currentNumeric >= 121)
            {
                ammoVisuals[2].gameObject.SetActive(true);
                ammoVisuals[1].gameObject.SetActive(false);
                ammoVisuals[0].gameObject.SetActive(false);
            }

            else if (currentNumeric is > 67 and < 121)
            {
                ammoVisuals[2].gameObject.SetActive(false);
                ammoVisuals[1].gameObject.SetActive(true);
                ammoVisuals[0].gameObject.SetActive(false);
            }

            else if (currentNumeric is > 13 and < 68)
            {
                ammoVisuals[2].gameObject.SetActive(false);
                ammoVisuals[1].gameObject.SetActive(false);
                ammoVisuals[0].gameObject.SetActive(true);
            }

            else
            {
                foreach (var visual in ammoVisuals)
                {
                    visual.gameObject.SetActive(false);
                }
            }
        }

        public override void OnGetFromPool()
        {
            this.gameObject.SetActive(true);

            // Requires ammoBuildingVo to be bound before the pool hands this out, or reading
            // batchValue throws.
            var currency = Instantiate(pfCoinTagRef, transform);
            currency.transform.position = animationStartRefPoint.position;
            currency.SetActive(false);
            var textMeshPro = currency.GetComponentInChildren<TextMeshPro>(true);
            textMeshPro.text = ammoBuildingVo.batchValue.ToString();
        }


        public override void OnReturnFromPool()
        {
        }

        public void ShowUpgradeHint()
        {
        }
    }
}
