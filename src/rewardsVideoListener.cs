/*
 * Listens to a rewarded-video ad. When the ad closes, it loads the next ad and, if an intent was
 * given, starts that activity with a slide-down transition. When the user leaves the app through
 * the ad, it also requests the next ad so one is ready later. The context passed in must be an
 * Activity, because the close handler casts it to set the transition.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.Util.Concurrent.Atomic;

namespace Olevel_necta_exams
{
    /// <summary>
    /// The listener derives from Java.Lang.Object so it can be passed to the Java ads SDK as a
    /// listener interface.
    /// </summary>
    class rewardsVideoListener : Java.Lang.Object, IRewardedVideoAdListener
    {
        Context context;
        Intent intent;
        IRewardedVideoAd rewardVideoAds;
        private string unitadsId;

        public rewardsVideoListener(Context context,  Intent intent,IRewardedVideoAd rewardVideoAds,string unitadsId)
        {
            this.context = context;
            this.intent = intent;
            this.rewardVideoAds = rewardVideoAds;
            this.unitadsId = unitadsId;
        }

        

        public void Dispose()
        {
            Toast.MakeText(context, "onreward reward  disposed", ToastLength.Short).Show();
        }

        public void OnRewarded(IRewardItem reward)
        {
        }

        

        public void OnRewardedVideoAdClosed()
        {
            //==== start the actity here =====
            if (intent!=null)
            {
                // The next ad is requested before moving on, so a fresh rewarded video is loading
                // while the new activity opens.
                rewardVideoAds.LoadAd(unitadsId, new AdRequest.Builder().Build());
                // The cast on the following line requires context to be an Activity. An
                // application context would throw InvalidCastException there, after the activity
                // had already been started.
                context.StartActivity(intent);
                ((Activity)this.context).OverridePendingTransition(Resource.Animation.slide_down, 0);
            }
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
        }

        public void OnRewardedVideoAdLeftApplication()
        {
            // Clicking through the ad leaves the app, and a new ad is requested so a later show
            // has something loaded.
            rewardVideoAds.LoadAd(unitadsId, new AdRequest.Builder().Build());
        }

        public void OnRewardedVideoAdLoaded()
        {
        }

        public void OnRewardedVideoAdOpened()
        {
        }

        public void OnRewardedVideoStarted()
        {
        }
        
        
    }
}
