using System.Linq;
using Runtime.Constants;
using Runtime.Data.UnityObject;
using UnityEngine;

namespace Runtime.Model.PrefabModel
{
    public class PrefabModel : IPrefabModel
    {
        private CD_Prefabs _prefabs;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _prefabs = Resources.Load<CD_Prefabs>(Paths.CD_PREFABS);
        }

        /// <summary>
        /// The first prefab in list order that carries T; null when none does.
        /// </summary>
        public T FindPrefabOfType<T>() where T : Component => FindPrefabsOfType<T>().FirstOrDefault();

        public T[] FindPrefabsOfType<T>() where T : Component =>
            _prefabs.prefabList.Select(prefab => prefab.GetComponent<T>()).Where(component => component != null).ToArray();
    }
}
