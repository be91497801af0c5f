/*
 * Gives the HQ unlock requirements configured under a name.
 */
using Runtime.Data.UnityObject;

namespace Runtime.Model.Unlock
{
 public interface IHqUnlockConfigModel
 {
  CD_HqUnlockConfig.UnlockConfig GetRequirements(string name);
 }
}
