/*
 * Shows onObject and hides offObject when the state is on, and the reverse when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleButton : MonoBehaviour
{
    public GameObject onObject;
    public GameObject offObject;
    bool isOn;
    public void ToggleState(bool isButtonOn)
    {
        isOn = isButtonOn;
        onObject.SetActive(isOn);
        offObject.SetActive(!isOn);
    }
}
