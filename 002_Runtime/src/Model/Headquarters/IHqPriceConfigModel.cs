/*
 * Gives the prices of an HQ building type as lists of currency-item lists, through the out
 * parameter, beside a bool result.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;

namespace Runtime.Model.Headquarters
{
 public interface IHqPriceConfigModel
 {
  bool GetAllPriceFor(BuildingType buildingType, out List<List<CurrencyItemVo>> result);
 }  
}
