/*
 * Resizes and positions its RectTransform every frame to a safe area. Two flagged devices get
 * fixed rectangles; otherwise it uses the full screen, shrunk to leave room while a banner is
 * shown.
 */
using UnityEngine;

public class ResolveNotch : MonoBehaviour
{
    RectTransform panel;
    Rect iPhoneXsMaxPortrait = new Rect(0f, 102f/2688, 1f, 2490f/2688);
    Rect iPhoneXPortrait = new Rect(0f, 102f/2436, 1f, 2202f/2436);
    bool bannerEnabled;
    
    void Awake()
    {
        panel = GetComponent<RectTransform>();
        Refresh();
    }

    void Start()
    {
    }

    private void OnEnable()
    {
    }

    void Update()
    {
        Refresh();
    }

    void Refresh()
    {
        bannerEnabled = Garnodor.AdManager.Instance.IsBannerShown;
        ApplySafeArea(GetSafeArea());
    }

    Rect GetSafeArea()
    {
        if (FlagManager.instance.isIPhoneXs)
        {
            return iPhoneXsMaxPortrait;
        }
        
        if (FlagManager.instance.isIPhoneX)
        {
            return iPhoneXPortrait;
        }
        
        // With a banner on a 1080×1920 screen this gives y 102, width 1010 and height 1818;
        // without one, it gives the full 1080×1920 at y 0.
        float y = (bannerEnabled) ? 102f : 0f;
        float w = (bannerEnabled) ? Screen.width - 70 : Screen.width;
        float h = (bannerEnabled) ? Screen.height - y : Screen.height;

        return new Rect(0, y, w, h);
    }

    void ApplySafeArea(Rect safeArea)
    {
        panel.sizeDelta = safeArea.size;
        // Y is negated, so an offset of 102 moves the panel 102 units down in local space.
        panel.localPosition = new Vector3(safeArea.position.x, -safeArea.position.y, 0);
    }
}
