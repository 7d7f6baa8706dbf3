// Stand-in for the Heyzap ads SDK's banner (an ad service these machines lack).
using System;

namespace Heyzap
{
    public class HZBannerShowOptions
    {
        public string Position;
        public string Tag;
    }

    public static class HZBannerAd
    {
        public static Action<string, string> DisplayListener;

        /// <summary>The options of the banner on screen; null when none is.</summary>
        public static HZBannerShowOptions Shown;

        public static void SetDisplayListener(Action<string, string> listener) { DisplayListener = listener; }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Shown = options;
            if (DisplayListener != null)
            {
                DisplayListener("loaded", options.Tag);
            }
        }

        public static void Hide() { Shown = null; }

        public static void Destroy() { Shown = null; }
    }
}
