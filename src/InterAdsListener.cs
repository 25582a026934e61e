/*
 * Handles interstitial ad events. When the ad closes and an intent was supplied, it requests a new
 * ad and starts that activity with a slide-in animation. A failed load or leaving the app also
 * requests a fresh ad, so another one is loading for the next show.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.Widget;
using static Android.Gms.Ads.AdRequest;

namespace Olevel_necta_exams
{
    class InterAdsListener : AdListener
    {
        private Context context;
        private Intent intent;
        private InterstitialAd interAds;



        public InterAdsListener(Context context , Intent intent, InterstitialAd interAds)
        {
            this.interAds = interAds;
            this.intent = intent;
            this.context = context;
        }

        public override void OnAdOpened()
        {
            base.OnAdOpened();
        }

        public override void OnAdClosed()
        {
            base.OnAdClosed();
            if(intent != null) {
                interAds.LoadAd(new Builder().Build());
                // The cast on the next line needs the context to be an Activity, or it throws.
                context.StartActivity(intent);
                ((Activity)context).OverridePendingTransition(Resource.Animation.slideInRight, 0);
            }
            
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
            // Every failure triggers an immediate new request, with no delay or retry limit.
            interAds.LoadAd(new Builder().Build());
        }

        public override void OnAdLeftApplication()
        {
            base.OnAdLeftApplication();
            interAds.LoadAd(new Builder().Build());
        }
    }
}
