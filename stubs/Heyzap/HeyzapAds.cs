// Stand-in for the Heyzap ads SDK (an ad service these machines lack): one network, no network calls.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        /// <summary>The one network that reports every callback.</summary>
        public static string Network = "heyzap";
        public static Action<string, string> NetworkListener;

        /// <summary>Reports a state of the fullscreen ad on screen; null when none is.</summary>
        internal static Action<string> adOnScreen;

        public static void SetNetworkCallbackListener(Action<string, string> listener) { NetworkListener = listener; }

        public static void Start(string publisherId, int options) { Report("initialized"); }

        /// <summary>Closes the ad on screen, if any.</summary>
        public static bool OnBackPressed()
        {
            Action<string> close = adOnScreen;
            adOnScreen = null;
            if (close == null)
            {
                return false;
            }
            close("hide");
            return true;
        }

        internal static void Report(string callback)
        {
            if (NetworkListener != null)
            {
                NetworkListener(Network, callback);
            }
        }
    }
}
