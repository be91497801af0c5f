using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using UnityEngine.Events;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Multi-page consent panel for analytics and advertising data sharing.
/// </summary>
public class DataPermissionPanel : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Static, so one flag is shared by every instance and readable without a reference.
    /// </summary>
    static bool isPanelActive;
    public static bool IsPanelActive { get { return isPanelActive; } }

    [SerializeField] Button page1AcceptButton;
    [SerializeField] Button page2AcceptButton;
    [SerializeField] Button page3AcceptButton;
    [SerializeField] Button letMeFixMySettingsButton;

    [SerializeField] Button manageDataSettingsButton;

    [SerializeField] Button page2NextButton;
    [SerializeField] Button page3BackButton;

    [SerializeField] Button iUnderstandButton;

    [SerializeField] Toggle analyticsToggleButton;
    [SerializeField] Toggle advertisingToggleButton;

    [SerializeField] Text[] textsWithGameName;

    [SerializeField] GameObject[] pages;

    // Warning Panel & Logo
    [SerializeField] GameObject warningPanel;
    [SerializeField] Button warningButton;
    [SerializeField] Image gameLogo;
    [SerializeField] UnityEngine.UI.ScrollRect advertisingScrollRect;
    [SerializeField] UnityEngine.UI.ScrollRect analyticsScrollRect;
    static float oldVolume;
    bool isAnalyticsActive;
    bool isAdvertisingActive;

    [SerializeField] Font networkFont;
    [SerializeField] Transform networkLinkParent;
    #endregion

    #region Unity, MonoBehaviour Methods
    public void Awake()
    {
    }

    void SetupNetworks()
    {
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    void OnDestroy()
    {
    }
    #endregion

    //--------------------------------------------------------
    // Support: External Call, Panel Control, Warning Control
    //--------------------------------------------------------
    public void SetPage(int pageNumber)
    {
    }

    protected void HidePanel()
    {
    }

    void Page1AcceptAndContinue()
    {
    }

    void Page2AcceptAndContinue()
    {
    }

    void Page3AcceptAndContinue()
    {
    }

    void UnderstandAndContinue()
    {
    }

    //--------------------------------------------------------
    //                          Data Handling
    //--------------------------------------------------------
    void SetUserConsent()
    {
    }

    void OpenExplanationPage()
    {
    }

    void Page2Next()
    {
    }

    void Page3Back()
    {
    }

    void Page3AcceptOrAskAgain()
    {
    }

    void LetMeFix()
    {
    }

    void CheckConsent()
    {
    }

    /// <summary>
    /// Passes the toggle's value to its ToggleButton visuals; the toggle's object must also carry a
    /// ToggleButton component.
    /// </summary>
    void OnToggleAdvertising(bool isOn)
    {
        advertisingToggleButton.GetComponent<ToggleButton>().ToggleState(isOn);
    }

    /// <summary>
    /// Same as the advertising handler, for the analytics toggle.
    /// </summary>
    void OnToggleAnalytic(bool isOn)
    {
        analyticsToggleButton.GetComponent<ToggleButton>().ToggleState(isOn);
    }
    #region Event handling methods

    /// <summary>
    /// Function name that belongs to buttons event
    /// </summary>
    private void BindEvents()
    {
    }

    private void ReopenPanel()
    {
        // Activates the object only while the shared flag reports the panel inactive; otherwise
        // does nothing.
        if (!IsPanelActive)
        {
            // Activating the object runs OnEnable on this component.
            gameObject.SetActive(true);
        }
    }
    private void UnbindEvents()
    {
    }
    #endregion
}
