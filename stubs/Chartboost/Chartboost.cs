// Stand-in for the Chartboost ads plug-in (ChartboostSDK), not the ad service: it records what it
// is asked and shows nothing.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        /// <summary>Stand-in side: the calls made, in order.</summary>
        public static readonly List<string> Calls = new List<string>();
        public static void cacheInterstitial(CBLocation location) => Calls.Add("cacheInterstitial");
        public static void showInterstitial(CBLocation location) => Calls.Add("showInterstitial");
    }
}
