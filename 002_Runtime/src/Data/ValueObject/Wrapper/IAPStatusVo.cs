using System;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// The purchases the store has confirmed, kept in PlayerPrefs by IAPModel.
    /// </summary>
    [Serializable]
    public class IAPStatusVo
    {
        public bool hasNoAdsProduct;
    }
}
