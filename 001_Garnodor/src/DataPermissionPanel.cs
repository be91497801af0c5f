/*
 * Runs a first-launch data consent dialog. On wake it puts the game name and logo into the panel,
 * adds one clickable text per data partner, and then either hides itself if a choice was saved or
 * shows page 1. Pages are switched by SetPage, and every accept path ends in SetUserConsent, which
 * stores both choices in PlayerPrefs, passes them to the ad and analytics managers, and then hides
 * the panel. While the panel is enabled, audio is muted and the ad manager is told the consent
 * screen is visible; disabling restores the saved volume. Button and toggle listeners are added in
 * Awake and all removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using UnityEngine.Events;

public class DataPermissionPanel : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Static, so IsPanelActive gives the same answer across every instance; OnEnable sets it and
    /// OnDisable clears it.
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

    /// <summary>
    /// Awake replaces each text's {0} placeholder with the product name.
    /// </summary>
    [SerializeField] Text[] textsWithGameName;

    /// <summary>
    /// The pages are in order, and page number n in SetPage maps to pages[n - 1].
    /// </summary>
    [SerializeField] GameObject[] pages;

    // Warning Panel & Logo
    [SerializeField] GameObject warningPanel;
    [SerializeField] Button warningButton;
    [SerializeField] Image gameLogo;
    [SerializeField] UnityEngine.UI.ScrollRect advertisingScrollRect;
    [SerializeField] UnityEngine.UI.ScrollRect analyticsScrollRect;
    /// <summary>
    /// OnEnable captures the volume just before muting, and OnDisable puts it back.
    /// </summary>
    internal static float oldVolume;
    /// <summary>
    /// Working copy of the consent choices, set by the accept handlers and read by SetUserConsent.
    /// </summary>
    bool isAnalyticsActive;
    bool isAdvertisingActive;

    [SerializeField] Font networkFont;
    /// <summary>
    /// SetupNetworks creates its link objects under this parent.
    /// </summary>
    [SerializeField] Transform networkLinkParent;
    #endregion

    #region Unity, MonoBehaviour Methods
    public void Awake()
    {
        BindEvents();
        // String.Replace changes every {0}, so a text may name the game more than once.
        foreach (var text in textsWithGameName) text.text = text.text.Replace("{0}", Application.productName);
        gameLogo.sprite = Garnodor.Editor.GarnodorSettings.FindSettings().GameLogo;
        SetupNetworks();
        // Runs last, so the panel is fully set up before it is hidden or shown at page 1.
        CheckConsent();
    }

    /// <summary>
    /// One privacy policy link per service the game shares data with.
    /// </summary>
    void SetupNetworks()
    {
        var networks = new System.Collections.Generic.Dictionary<string, string>
        {
            { "AppLovin", "https://www.applovin.com/privacy/" },
            { "Adjust", "https://www.adjust.com/terms/privacy-policy/" }
        };
        foreach (var network in networks)
        {
            // OpenHyperlinks requires a Text, so adding it also adds the Text that the next lines
            // fill in.
            var link = new GameObject(network.Key, typeof(OpenHyperlinks));
            // Passing false keeps the new object's local values rather than its world position, so
            // it lays out inside the parent.
            link.transform.SetParent(networkLinkParent, false);
            link.GetComponent<Text>().font = networkFont;
            link.GetComponent<Text>().text = network.Key;
            link.GetComponent<OpenHyperlinks>().url = network.Value;
        }
    }

    public void OnEnable()
    {
        isPanelActive = true;
        // The volume is stored before it is zeroed; reversing these two lines would save 0 and
        // leave the game silent after the panel closes.
        oldVolume = AudioListener.volume;
        AudioListener.volume = 0f;
        Garnodor.AdManager.ConsentScreenVisibilityChanged(true);
    }

    public void OnDisable()
    {
        isPanelActive = false;
        AudioListener.volume = oldVolume;
        Garnodor.AdManager.ConsentScreenVisibilityChanged(false);
    }

    void OnDestroy()
    {
        UnbindEvents();
    }
    #endregion

    //--------------------------------------------------------
    // Support: External Call, Panel Control, Warning Control
    //--------------------------------------------------------
    public void SetPage(int pageNumber)
    {
        // Page numbers are 1-based: SetPage(2) activates only pages[1] and deactivates the others,
        // and a number outside 1..pages.Length hides them all.
        for (var i = 0; i < pages.Length; i++) pages[i].SetActive(i == pageNumber - 1);
    }

    protected void HidePanel()
    {
        gameObject.SetActive(false);
    }

    void Page1AcceptAndContinue()
    {
        // Accepting on page 1 or 2 grants both analytics and advertising, whatever the page 3
        // toggles show.
        isAnalyticsActive = isAdvertisingActive = true;
        SetUserConsent();
        HidePanel();
    }

    void Page2AcceptAndContinue()
    {
        Page1AcceptAndContinue();
    }

    void Page3AcceptAndContinue()
    {
        isAnalyticsActive = analyticsToggleButton.isOn;
        isAdvertisingActive = advertisingToggleButton.isOn;
        SetUserConsent();
        HidePanel();
    }

    void UnderstandAndContinue()
    {
        // Closes the warning, then saves the toggles as they stand, even if one is off.
        warningPanel.SetActive(false);
        Page3AcceptAndContinue();
    }

    //--------------------------------------------------------
    //                          Data Handling
    //--------------------------------------------------------
    void SetUserConsent()
    {
        // Stored as 1 or 0; CheckConsent looks for these keys on the next launch.
        PlayerPrefs.SetInt(Garnodor.Constants.Keys.analyticsConsent, isAnalyticsActive ? 1 : 0);
        PlayerPrefs.SetInt(Garnodor.Constants.Keys.advertisingConsent, isAdvertisingActive ? 1 : 0);
        // Advertising consent goes to the ad manager and analytics consent to analytics, each on
        // its own.
        Garnodor.AdManager.SetHasUserConsent(isAdvertisingActive);
        Garnodor.Analytics.SetHasUserConsent(isAnalyticsActive);
    }

    void OpenExplanationPage()
    {
        SetPage(2);
    }

    void Page2Next()
    {
        SetPage(3);
    }

    void Page3Back()
    {
        SetPage(2);
    }

    /// <summary>
    /// With a toggle turned off, the warning asks first; otherwise the choice is accepted.
    /// </summary>
    void Page3AcceptOrAskAgain()
    {
        // Both toggles on means full consent; if either is off, the choice is saved only after the
        // iUnderstand button on the warning.
        if (analyticsToggleButton.isOn && advertisingToggleButton.isOn) Page3AcceptAndContinue();
        else warningPanel.SetActive(true);
    }

    void LetMeFix()
    {
        // Returns to the toggles without saving anything.
        warningPanel.SetActive(false);
        SetPage(3);
    }

    /// <summary>
    /// A choice already made hides the panel; otherwise it starts at page 1.
    /// </summary>
    void CheckConsent()
    {
        // SetUserConsent writes both keys together, so the advertising key alone marks a stored
        // choice.
        if (PlayerPrefs.HasKey(Garnodor.Constants.Keys.advertisingConsent)) HidePanel();
        else SetPage(1);
    }

    void OnToggleAdvertising(bool isOn)
    {
        // Only the visual on and off objects change here; the consent value is read from the
        // toggles when page 3 is accepted.
        advertisingToggleButton.GetComponent<ToggleButton>().ToggleState(isOn);
    }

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
        page1AcceptButton.onClick.AddListener(Page1AcceptAndContinue);
        page2AcceptButton.onClick.AddListener(Page2AcceptAndContinue);
        // Page 3 goes through the warning check rather than saving directly.
        page3AcceptButton.onClick.AddListener(Page3AcceptOrAskAgain);
        letMeFixMySettingsButton.onClick.AddListener(LetMeFix);
        manageDataSettingsButton.onClick.AddListener(OpenExplanationPage);
        page2NextButton.onClick.AddListener(Page2Next);
        page3BackButton.onClick.AddListener(Page3Back);
        iUnderstandButton.onClick.AddListener(UnderstandAndContinue);
        // The warning panel's own button acts like letMeFixMySettingsButton and returns to page 3.
        warningButton.onClick.AddListener(LetMeFix);
        analyticsToggleButton.onValueChanged.AddListener(OnToggleAnalytic);
        advertisingToggleButton.onValueChanged.AddListener(OnToggleAdvertising);
    }

    private void ReopenPanel()
    {
        if (!IsPanelActive)
        {
            gameObject.SetActive(true);
        }
    }
    private void UnbindEvents()
    {
        // RemoveAllListeners also clears any listeners added elsewhere to these buttons, not only
        // the ones from BindEvents.
        foreach (var button in new[] { page1AcceptButton, page2AcceptButton, page3AcceptButton, letMeFixMySettingsButton, manageDataSettingsButton, page2NextButton, page3BackButton, iUnderstandButton, warningButton })
            button.onClick.RemoveAllListeners();
        analyticsToggleButton.onValueChanged.RemoveAllListeners();
        advertisingToggleButton.onValueChanged.RemoveAllListeners();
    }
    #endregion
}
