using Runtime.Constants;
using Runtime.Data.UnityObject;
using UnityEngine;

namespace Runtime.Model.Rank
{
    public class RankDataModel : IRankDataModel
    {
        private CD_Ranks _ranks;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _ranks = Resources.Load<CD_Ranks>(Paths.CD_RANKS);
        }

        public Texture GetRankTexture(int i) => _ranks.rankTextures[i];

        public Sprite GetRankSprite(int i) => _ranks.rankSprites[i];

        /// <summary>
        /// The rank's type name; empty for a rank the asset gives no type.
        /// </summary>
        public string GetRankName(int i) => _ranks.rankTypes.TryGetValue(i, out var rankType) ? rankType.ToString() : string.Empty;
    }
}
