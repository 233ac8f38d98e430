// Stand-in for the Google Play OBB downloader plug-in, not the download: it answers from the
// engine stand-in's platform and records the fetch.
using UnityEngine;

public static class GooglePlayDownloader
{
    /// <summary>Stand-in side: how many fetches were asked.</summary>
    public static int FetchCount;
    public static bool RunningOnAndroid() => Application.platform == RuntimePlatform.Android;
    public static void FetchOBB() => FetchCount++;
}
