// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an interstitial keeps the request it was asked
// to load; no ad is fetched, and none is shown.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        // Host: the request last loaded
        public AdRequest request { get; private set; }
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => this.request = request;
    }
}
