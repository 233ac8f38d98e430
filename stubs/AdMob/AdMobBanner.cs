// Stand-in for the AdMob banner plug-in components, not the ad service: they record whether a
// banner was asked to show and show nothing.
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
    /// <summary>Stand-in side: whether the banner was last asked to show.</summary>
    public bool shown;
    public void ShowBanner() => shown = true;
    public void HideBanner() => shown = false;
}

public class AdMobBannerInterstitial : AdMobBanner { }
