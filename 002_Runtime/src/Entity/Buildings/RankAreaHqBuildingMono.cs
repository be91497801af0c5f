/*
 * A headquarters building that keeps its data in a serialized HqBuildingVo exposed through the
 * base hqBuildingVo property. It shows a rank sprite with its name, and it switches between three
 * UI roots for upgrade, kill-all and go-to-flag, with only one root visible at a time.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;
using TMPro;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class RankAreaHqBuildingMono : BaseHqBuildingMono
    {
        /// <summary>
        /// Public backing field for hqBuildingVo; the protected setter writes straight into it, so
        /// the Inspector value and the property always match.
        /// </summary>
        [SerializeField] public HqBuildingVo _hqBuildingVo;

        [SerializeField] private SpriteRenderer ranks;
        [SerializeField] private TextMeshPro rankName;

        [SerializeField] private GameObject upgradeRoot;
        [SerializeField] private GameObject killAllRoot;
        [SerializeField] private GameObject gotoFlagRoot;

        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }

        public int currentStatus { get; private set; }

        private void Awake()
        {
        }

        /// <summary>
        /// The three Enable methods set all three roots every time, so the last call alone decides
        /// which one is visible.
        /// </summary>
        public void EnableUpgradeRoot()
        {
            upgradeRoot.gameObject.SetActive(true);
            killAllRoot.gameObject.SetActive(false);
            gotoFlagRoot.gameObject.SetActive(false);
        }

        public void EnableKillAllRoot()
        {
            upgradeRoot.gameObject.SetActive(false);
            killAllRoot.gameObject.SetActive(true);
            gotoFlagRoot.gameObject.SetActive(false);
        }

        public void EnableGotoFlagRoot()
        {
            upgradeRoot.gameObject.SetActive(false);
            killAllRoot.gameObject.SetActive(false);
            gotoFlagRoot.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows the rank sprite and its name.
        /// </summary>
        public void UpdateRankTexture(Sprite sprite, string name)
        {
            ranks.sprite = sprite;
            this.rankName.text = name;
        }
    }
}
