// Stand-in for the AdMob plug-in (the ad service is not reached here): an ad loads at once and
// stays ready until it is shown; every load and show is logged instead of displayed.
using UnityEngine;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool interstitialReady;
        bool rewardedReady;

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
            Debug.Log("Admob: initialised with banner " + bannerId + ", interstitial " + interstitialId);
        }

        public void loadInterstitial()
        {
            // Here a load is ready at once and never fails; the real plug-in loads ads over the
            // network, so readiness can come later or not at all.
            interstitialReady = true;
            Debug.Log("Admob: interstitial loaded");
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            interstitialReady = false;
            Debug.Log("Admob: interstitial shown");
        }

        public void loadRewardedVideo(string rewardedVideoId)
        {
            rewardedReady = true;
            Debug.Log("Admob: rewarded video " + rewardedVideoId + " loaded");
        }

        public bool isRewardedVideoReady()
        {
            return rewardedReady;
        }

        public void showRewardedVideo()
        {
            rewardedReady = false;
            Debug.Log("Admob: rewarded video shown");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log("Admob: banner " + instanceName + " (" + size.name + ") shown at position " + position);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");

        public readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }
    }

    public static class AdPosition
    {
        public const int BOTTOM_LEFT = 6;
    }
}
