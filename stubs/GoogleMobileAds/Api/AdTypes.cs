// Stand-ins for the mobile-ads SDK's request, size and event types that the ads contracts in src/
// name. The ad service itself is not rebuilt.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs { }
}
