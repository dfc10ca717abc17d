// Plain stand-in for the ads services: it shows nothing. Advertisement counts the interstitials
// asked of it; the mobile ads SDK types are here only so the game's ad client interfaces compile.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;

        public static void Show() { shown++; }

        internal static void Reset() { shown = 0; }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
