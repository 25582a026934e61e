// Stand-in for Google Mobile Ads, a service that is not rebuilt: an ad is loaded as soon as it is asked for
// (while the device has ads to give), shown on the screen by Show, and closed with back.
using Android.Content;
using Android.Gms.Ads.Reward;
using Android.Host;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode)
        {
        }

        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => new RewardedVideoAd();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdLeftApplication()
        {
        }

        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdOpened()
        {
        }
    }

    public class InterstitialAd : IShownAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Loads at once and calls OnAdLoaded before returning, while the real SDK loads
        /// asynchronously; with no fill nothing is called here, where the real one reports
        /// OnAdFailedToLoad.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (Device.Current.AdsFill)
            {
                IsLoaded = true;
                AdListener?.OnAdLoaded();
            }
        }

        public void Show()
        {
            if (IsLoaded)
            {
                Device.Current.Ad = this;
                AdListener?.OnAdOpened();
            }
        }

        string IShownAd.Name => "interstitial";

        void IShownAd.Close()
        {
            IsLoaded = false;
            AdListener?.OnAdClosed();
        }
    }

    public class AdView : ViewGroup
    {
        bool loaded;

        public AdView(Context context) : base(context)
        {
        }

        public void LoadAd(AdRequest request) => loaded = Device.Current.AdsFill;

        internal override string Describe() => loaded ? "(banner ad)" : "";
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem
    {
        string Type { get; }
        int Amount { get; }
    }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoStarted();
    }

    public interface IRewardedVideoAd
    {
        bool IsLoaded { get; }
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        void LoadAd(string adUnitId, AdRequest request);
        void Show();
    }

    class RewardedVideoAd : IRewardedVideoAd, IShownAd, IRewardItem
    {
        public bool IsLoaded { get; private set; }
        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        public string Type => "coins";
        public int Amount => 1;
        public string Name => "rewarded video";

        public void LoadAd(string adUnitId, AdRequest request)
        {
            if (Device.Current.AdsFill)
            {
                IsLoaded = true;
                RewardedVideoAdListener?.OnRewardedVideoAdLoaded();
            }
        }

        public void Show()
        {
            if (IsLoaded)
            {
                Device.Current.Ad = this;
                RewardedVideoAdListener?.OnRewardedVideoAdOpened();
                RewardedVideoAdListener?.OnRewardedVideoStarted();
            }
        }

        public void Close()
        {
            IsLoaded = false;
            // Closing always grants a fixed reward of one "coins", whereas the real SDK rewards
            // only a watched video, with the reward set for the ad unit.
            RewardedVideoAdListener?.OnRewarded(this);
            RewardedVideoAdListener?.OnRewardedVideoAdClosed();
        }
    }
}
