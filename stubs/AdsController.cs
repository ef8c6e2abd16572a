// Stand-in for the game's interstitial ad service: no ad is shown, each request is counted.
public static class AdsController
{
    /// <summary>Host side: how many interstitial ads the game asked for.</summary>
    public static int interstitialRequests;

    public static void ShowIntAds()
    {
        interstitialRequests++;
    }
}
