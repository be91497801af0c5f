/*
 * Looks up an entity's base data by its pool key and exposes all entity information.
 */
using Runtime.Data.ValueObject;
using Runtime.Enums;

namespace Runtime.Model.EntityData
{
 public interface IEntityDataModel
 {
  BaseGameEntityVo GetDataFor(PoolKey poolKey);
  EntityInformation AllEntityInformation { get; }
 }
}
