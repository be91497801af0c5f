using Runtime.Data.UI.PopupTypes;
using TMPro;
using UnityEngine;

namespace Runtime.Extensions
{
    public static class PopupSpawnExtension
    {
        /// <summary>
        /// Spawns the popup of the type (the prefab "PopUps/" and the type's name) under the parent,
        /// showing the amount, and takes it away after a second.
        /// </summary>
        public static void InstantiatePopUp(PopupType popupType, Transform parent, int amount)
        {
            var popUp = Object.Instantiate(Resources.Load<GameObject>("PopUps/" + popupType), parent);
            popUp.GetComponentInChildren<TMP_Text>().text = "+" + amount;
            Object.Destroy(popUp, 1f);
        }
    }
}
