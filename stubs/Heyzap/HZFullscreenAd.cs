// Stand-in for the Heyzap ads SDK's fullscreen ad types (an ad service these machines lack).
using System;

namespace Heyzap
{
    /// <summary>Fetch makes the ad type available; Show puts it on screen until the back button closes it.</summary>
    public class HZFullscreenAd<T>
    {
        public static Action<string, string> DisplayListener;
        static bool available;

        public static void SetDisplayListener(Action<string, string> listener) { DisplayListener = listener; }

        public static void Fetch()
        {
            available = true;
            HeyzapAds.Report("available");
        }

        public static bool IsAvailable(string tag = null) { return available; }

        public static void Show(string tag = null)
        {
            if (!available)
            {
                return;
            }
            available = false;
            HeyzapAds.adOnScreen = state =>
            {
                if (DisplayListener != null)
                {
                    DisplayListener(state, tag);
                }
                HeyzapAds.Report(state);
            };
            HeyzapAds.adOnScreen("show");
        }
    }

    public class HZInterstitialAd : HZFullscreenAd<HZInterstitialAd> { }

    public class HZVideoAd : HZFullscreenAd<HZVideoAd> { }

    public class HZIncentivizedAd : HZFullscreenAd<HZIncentivizedAd> { }
}
