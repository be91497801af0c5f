/*
 * Opens its url through Application.OpenURL when its Text is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Text))]
public class OpenHyperlinks: MonoBehaviour, IPointerClickHandler
{
    public string url;
    public void OnPointerClick(PointerEventData eventData) => Application.OpenURL(url);
}
