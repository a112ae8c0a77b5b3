/*
 * Keeps one persistent ad component across scene loads, starts the Admob plugin with banner and
 * interstitial unit IDs, and preloads a rewarded video and an interstitial in Start. ShowBanner,
 * ShowInterstitial and ShowRewarded are called from elsewhere. The two full-screen ones check
 * readiness first and only log when nothing is loaded.
 */
using UnityEngine;
using admob;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance { get; set; }
	// Use this for initialization
	void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        
        Admob.Instance().loadRewardedVideo("YOUR_REWARDED_AD_UNIT_ID");
        Admob.Instance().loadInterstitial();
        
    }
    public void ShowBanner()
    {
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
	}
    public void ShowInterstitial()
    {
        if (Admob.Instance().isInterstitialReady())
        {
            Debug.Log("Ready interstitial");
            Admob.Instance().showInterstitial();
            // Requests the next interstitial right after showing one, so a later call can find one
            // ready; the rewarded path has no such reload.
            Admob.Instance().loadInterstitial();
        }
        else
        {
            Debug.Log("interstitial not yet");
        }
    }
    public void ShowRewarded()
    {
        if (Admob.Instance().isRewardedVideoReady())
        {
            Debug.Log("READY");
            Admob.Instance().showRewardedVideo();
        }
        else
        {
            Debug.Log("not Yet");
        }
    }
}
