/*
 * Finds prefabs by their component type, either one or an array of them.
 */
using UnityEngine;

namespace Runtime.Model.PrefabModel
{
 public interface IPrefabModel
 {
  T FindPrefabOfType<T>() where T : Component;
  T[] FindPrefabsOfType<T>() where T : Component;
 }
}
