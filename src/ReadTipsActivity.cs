/*
 * Shows a single tip text with its title on a toolbar screen with a banner ad. The text and title
 * come from the launching intent, or from the saved bundle when the activity is recreated, and
 * OnSaveInstanceState writes them back.
 */
using System;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using Android.Gms.Ads;

namespace Olevel_necta_exams {
    [Activity(Label = "ReadTipsActivity")]
    public class ReadTipsActivity : AppCompatActivity {
        string tips;
        string tipstitle;
        Android.Support.V7.Widget.Toolbar toolbar;
        TextView readtipstext;

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            MobileAds.Initialize(this, GetString(Resource.String.app_id));
            // Keys match those written in OnSaveInstanceState.
            if(savedInstanceState != null) {
                tips = savedInstanceState.GetString("tips");
                tipstitle = savedInstanceState.GetString("tipstitle");
            }
            else {
                tips = Intent.GetStringExtra("tips");
                tipstitle = Intent.GetStringExtra("tipstitle");
            }
            SetContentView(Resource.Layout.ReadTips);
            
            toolbar = (Android.Support.V7.Widget.Toolbar)FindViewById(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // Shows the Up arrow in the toolbar; pressing it reaches OnOptionsItemSelected below.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            readtipstext = (TextView)FindViewById(Resource.Id.paperYears);
            // A null tip shows a fallback message and leaves the toolbar title unset.
            if (tips != null) {
                readtipstext.Text = tips;
                toolbar.Title = tipstitle;
            } else {
                readtipstext.Text = "oooh... error has occured";
            }
            AdView mAdView = FindViewById<AdView>(Resource.Id.homeAdview);
            mAdView.LoadAd(new AdRequest.Builder().Build());
        }
        protected override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);
            outState.PutString("tips", tips);
            outState.PutString("tipstitle", tipstitle);
        }
        /// <summary>
        /// Every selected menu item closes the activity, not just Up, since no item id is checked.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item) {
            Finish();
            return base.OnOptionsItemSelected(item);
        }
    }
}
