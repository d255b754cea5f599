/*
 * Stand-in for the ad plug-in's API types that its client contracts under src/GoogleMobileAds name
 * (not the plug-in): in their plainest form.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
