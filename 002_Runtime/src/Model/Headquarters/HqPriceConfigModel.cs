/*
 * Gives the price lists for a building type from an HQ price config asset that is loaded from
 * Resources after construction.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.Headquarters
{
    public class HqPriceConfigModel : IHqPriceConfigModel
    {
        private CD_HqBuildingPrices _buildingPrices;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _buildingPrices = Resources
                .LoadAll<CD_HqBuildingPrices>(DataKey.ResourceConfigBasePath)
                .First();
        }

        public bool GetAllPriceFor(BuildingType buildingType,
            out List<List<CurrencyItemVo>> result)
        {
            // When the building type has no entry, this returns false.
            return _buildingPrices.hqBuildingPrices.TryGetValue(buildingType, out result);
        }
    }
}
