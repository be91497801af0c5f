/*
 * Reads and writes the no-ads purchase flag in a stored IAPStatusVo. Setting the flag loads the
 * current record, changes it and saves the whole record back.
 */
using MVC.Base.Runtime.Concrete.Data.Prefs;
using Runtime.Data.ValueObject.Wrapper;

namespace Runtime.Model.IAP
{
    public class IAPModel : IIAPModel
    {
        public bool HasNoAdsPurchased()
        {
            return this.LoadPlayerPrefs<IAPStatusVo>()!.hasNoAdsProduct;
        }

        public void SetNoAdsPurchased(bool result)
        {
            var vo = this.LoadPlayerPrefs<IAPStatusVo>()!;
            vo.hasNoAdsProduct = result;
            this.SavePlayerPrefs(vo);
        }
    }
}
