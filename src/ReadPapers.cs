/*
 * Shows one exam year's paper and marking scheme as two swipeable tabs, with a banner ad and an
 * optional offer countdown. OnCreate takes the subject, year, position and the paper and solution
 * addresses from the launching intent, or from the bundle written by OnSaveInstanceState when the
 * activity is recreated. It then hands the solution inputs to ReadSolnFrag's static setter before
 * building the pager. Offer state lives in the "offer" shared preferences. OnCreate and OnResume
 * read it and may start a one-second timer whose callback refreshes the countdown text and clears
 * those preferences once the end time passes.
 */
using System;

using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using Android.Content;
using Android.Support.V4.App;
using Android.Gms.Ads;
using System.Threading;

namespace Olevel_necta_exams {
    /// <summary>
    /// Orientation, keyboard and screen-size changes are declared as handled here, so rotating the
    /// device does not recreate the activity. The saved-bundle path in OnCreate only matters when
    /// Android recreates the activity for other reasons.
    /// </summary>
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ReadPapers : AppCompatActivity {
        Android.Support.V7.Widget.Toolbar toolbar;
        /// <summary>
        /// Static, so these values are shared by every instance and readable by other classes
        /// without an instance; each OnCreate overwrites them.
        /// </summary>
        public static string subject;
        public static string paperYear;
        public static Android.Support.V4.View.ViewPager viewPager;
        View view;
        int position;
        string paperAddress, solnAddress, paper2rAddress, soln2rAddress, paper2aAddress, soln2aAddress, urlAddress;
        FrameLayout container;
        Android.Support.V4.App.Fragment fragment;
        bool switchFragment;
        string paperAddr, solnAddr, paperColumn;
        Android.Webkit.WebView webView;
        global::Android.Webkit.WebBackForwardList webstate;
        Intent intent;
        ViewPager viewpager;
        TabLayout tabLayout;
        string[] titles;
        string folder = Android.OS.Environment.ExternalStorageDirectory.AbsoluteFile + "/O-Level Necta Exams";
        Android.Widget.TextView timerDown;
        string offerEndTime;
        System.Threading.Timer timer;
        /// <summary>
        /// The "offer" preferences hold offerEndTime (empty when no offer runs), duration (30
        /// selects the minute-based check, anything else the hour-based one) and start_time.
        /// </summary>
        Android.Content.ISharedPreferences offer;
        Android.Content.ISharedPreferencesEditor editoffer;

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // Keys here must match those written in OnSaveInstanceState; a missing string key
            // gives null, and position falls back to 0.
            if(savedInstanceState != null) {
                subject = savedInstanceState.GetString("subject");
                position = savedInstanceState.GetInt("position");
                paperYear = savedInstanceState.GetString("paperYear");
                paperAddr = savedInstanceState.GetString("paperAddress");
                solnAddr = savedInstanceState.GetString("solnAddress");
                paperColumn = savedInstanceState.GetString("paperColumn");
            }
            else {
                subject = Intent.GetStringExtra("subject");
                position = Intent.GetIntExtra("position", 0);
                paperYear = Intent.GetStringExtra("paperYear");
                paperAddr = Intent.GetStringExtra("paperAddress");
                solnAddr = Intent.GetStringExtra("solnAddress");
                paperColumn = Intent.GetStringExtra("paperColumn");
            }
            // FLAG_SECURE blocks screenshots and screen recording of the exam content and hides it
            // in the recent-apps preview.
            Window.AddFlags(Android.Views.WindowManagerFlags.Secure);
            MobileAds.Initialize(this, GetString(Resource.String.app_id));
            SetContentView(Resource.Layout.ReadPapers);
            // The server base address from the "server" preferences is passed on to ReadSolnFrag
            // for fetching solutions; an empty string results if none was stored.
            Android.Content.ISharedPreferences prefServer = Android.App.Application.Context.GetSharedPreferences("server", Android.Content.FileCreationMode.Private);
            urlAddress = prefServer.GetString("address", "");
            this.Window.Attributes.WindowAnimations = Resource.Style.screen_top_to_bottom_animation;

            //count down time decrementer
            offer = Android.App.Application.Context.GetSharedPreferences("offer", Android.Content.FileCreationMode.Private);
            offerEndTime = offer.GetString("offerEndTime", string.Empty);
            // An empty offerEndTime means no offer is running, so no timer is started.
            if (offerEndTime != string.Empty) {
                int duration = offer.GetInt("duration", 0);
                if (duration == 30) {
                    // The gap is computed as now minus end time, so its components go negative
                    // while the end still lies ahead. The countdown starts only in that case, with
                    // a first tick at once and then one every 1000 ms.
                    if ((System.DateTime.Parse(new CurrentDateTime().getDateTime()) - System.DateTime.Parse(offerEndTime)).Seconds < 0) {
                        timer = new System.Threading.Timer(new System.Threading.TimerCallback(timeCountDown), true, 0, 1000);
                    }
                } else {
                    TimeSpan time = DateTime.Parse(new CurrentDateTime().getDateTime()) - DateTime.Parse(offerEndTime);
                    // Shows the Minutes component of that gap as a long toast.
                    Toast.MakeText(this, time.Minutes.ToString(), ToastLength.Long).Show();
                if (time.Seconds < 0) {
                        timer = new System.Threading.Timer(new System.Threading.TimerCallback(timeCountDown), true, 0, 1000);
                    }
                }
            }
            // These static setters must run before the adapter is built, because the pager
            // fragments are created with empty constructors. ReadSolnFrag reads the address,
            // subject, year, server address and column set here when its view is created.
            ReadPaperFrag.newInstance(paperAddr);
            ReadSolnFrag.newInstance(solnAddr, subject, paperYear, urlAddress, paperColumn);
           
            // The first tab title joins year and subject, e.g. "2015" and "PHYSICS" give "2015
            // PHYSICS EXAM". The newline splits the second title over two lines.
            titles = new string[] { paperYear + " " + subject + " EXAM", "MARKING\nSCHEMES" };
            tabLayout = FindViewById<TabLayout>(Resource.Id.tabLayout);
            viewpager = FindViewById<ViewPager>(Resource.Id.viewpager);
            // Fragment order fixes tab order: index 0 is the paper and index 1 the marking scheme,
            // and titles must line up index for index.
            viewpager.Adapter = new ReadPapersViewpagerAdapter(SupportFragmentManager , new Android.Support.V4.App.Fragment[] { new ReadPaperFrag(), new ReadSolnFrag() }, titles);
            
            tabLayout.SetupWithViewPager(viewpager);
            view = FindViewById(Resource.Id.view);
            loadingAds();
        }
        /// <summary>
        /// Timer callback, run on a thread-pool thread rather than the UI thread, so every change
        /// to timerDown goes through RunOnUiThread. It re-reads duration on each tick and
        /// recomputes now minus end. While the checked component (minutes for a 30 offer, hours
        /// otherwise) is negative, it shows the hours:minutes:seconds of that gap.
        /// </summary>
        void timeCountDown(object state) {
            if(offerEndTime != string.Empty) {
                int offerType = offer.GetInt("duration", 0);
                if (offerType == 30) {
                    TimeSpan time = DateTime.Parse(new CurrentDateTime().getDateTime()) - DateTime.Parse(offerEndTime);
                    if (time.Minutes < 0) {
                        RunOnUiThread(() => {
                            timerDown.Text = time.Hours.ToString()+":"+time.Minutes.ToString()+":"+time.Seconds.ToString();
                        });
                    } else {
                        // Change(-1, -1) disables further callbacks. The offer keys are then
                        // reset, so later OnCreate and OnResume calls find an empty end time and
                        // start no timer.
                        timer.Change(-1, -1);
                        editoffer = offer.Edit();
                        editoffer.PutInt("duration", 0);
                        editoffer.PutString("offerEndTime", string.Empty);
                        editoffer.PutString("start_time", string.Empty);
                        editoffer.Commit();
                        RunOnUiThread(() => {
                            timerDown.Text = "00:00:00";
                        });
                    }
                } else {
                    TimeSpan time = DateTime.Parse(new CurrentDateTime().getDateTime()) - DateTime.Parse(offerEndTime);
                    if (time.Hours < 0) {
                        RunOnUiThread(()=> {
                            timerDown.Text = time.Hours.ToString() + ":" + time.Minutes.ToString() + ":" + time.Seconds.ToString();
                        });
                    } else {
                        timer.Change(-1, -1);
                        editoffer = offer.Edit();
                        editoffer.PutInt("duration", 0);
                        editoffer.PutString("offerEndTime", string.Empty);
                        editoffer.PutString("start_time", string.Empty);
                        editoffer.Commit();
                        RunOnUiThread(() => {
                            timerDown.Text = "00:00:00";
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Requests a banner ad for the adview in the layout; OnCreate calls it after
        /// SetContentView and MobileAds.Initialize.
        /// </summary>
        void loadingAds() {
            AdView mAdView = FindViewById<AdView>(Resource.Id.adview);
            mAdView.LoadAd(new AdRequest.Builder().Build());
        }
        public override bool OnCreateOptionsMenu(IMenu menu) {
            MenuInflater.Inflate(Resource.Menu.read_paper_menu, menu);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch(item.ItemId) {
                // The toolbar Up/home button closes the activity; the item is still passed to the
                // base handler.
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Writes the same keys that OnCreate reads back from savedInstanceState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);
            outState.PutString("subject", subject);
            outState.PutInt("position", position);
            outState.PutString("paperYear", paperYear);
            outState.PutString("paperAddress", paperAddr);
            outState.PutString("solnAddress", solnAddr);
            outState.PutString("paperColumn", paperColumn);
        }
        /// <summary>
        /// Repeats the offer check from OnCreate each time the activity comes to the foreground. A
        /// countdown is therefore restarted on return if the offer end still lies ahead.
        /// </summary>
        protected override void OnResume() {
            base.OnResume();

            
            offer = Android.App.Application.Context.GetSharedPreferences("offer", Android.Content.FileCreationMode.Private);
            offerEndTime = offer.GetString("offerEndTime", string.Empty);
            if (offerEndTime != string.Empty) {
                int duration = offer.GetInt("duration", 0);
                if (duration == 30) {
                    if ((DateTime.Parse(new CurrentDateTime().getDateTime()) - DateTime.Parse(offerEndTime)).Seconds < 0) {
                        timer = new System.Threading.Timer(new System.Threading.TimerCallback(timeCountDown), true, 0, 1000);
                    }
                }
                else {
                    TimeSpan time = DateTime.Parse(new CurrentDateTime().getDateTime()) - DateTime.Parse(offerEndTime);
                    Toast.MakeText(this, time.Minutes.ToString(), ToastLength.Long).Show();
                    if (time.Seconds < 0) {
                        timer = new System.Threading.Timer(new System.Threading.TimerCallback(timeCountDown), true, 0, 1000);
                    }
                }

            }
        }
        
    }
}
