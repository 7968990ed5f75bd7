/*
 * Declares callbacks that a banner ad source calls on load, load failure, display and click.
 */
namespace AppodealAds.Unity.Common {
    public interface IBannerAdListener {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
