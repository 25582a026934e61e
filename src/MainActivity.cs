/*
 * Main screen of the app. OnCreate initialises Mobile Ads, saves the server address to the
 * "server" preferences that HomeActivity reads, and wires the toolbar, drawer, tip links and
 * floating button. It then loads one banner, one interstitial and one rewarded video ad, and asks
 * the server for the newest app version. The floating button opens HomeActivity, going first
 * through the interstitial if it is loaded, else the rewarded video, else directly. The back
 * button shows the interstitial if it is loaded, otherwise an exit dialog whose event finishes the
 * activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;
using Android.Animation;
using SQLite;
using Android.Net;
using Android.Interpolators;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Connectivity = Android.Net.ConnectivityManager;
using Uri = Android.Net.Uri;


namespace Olevel_necta_exams
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : AppCompatActivity , NavigationView.IOnNavigationItemSelectedListener
    {
        public TextView Scrolltext { get; private set; }
        ImageView imageView;
        IRewardedVideoAd MainAwardVideo;
        InterstitialAd interAds;
        string version,message;
        UpdateDialog dialog;
        string link;
        LinearLayout splash;
        DrawerLayout drawerLayout;
        NavigationView navigationView;
        int pos = 45;
        /// <summary>
        /// Server base address. It is written to preferences in OnCreate and passed to
        /// RequestAppVersion.
        /// </summary>
        string address = "http://papers-server.example/";
        TextView StudyingTips, ExamsTips;
        string tipDetails;

        ImageView noAds;

        TimeSpan span;
        CardView examCard;
        TextView examModeText;

        ISharedPreferences offer;
        ISharedPreferencesEditor editoffer;
        string offerEndTime, offerStartTime;
        bool onstartActivity;
        Android.Support.V7.Widget.Toolbar toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Mobile Ads is initialised with the app id before any ad below is loaded.
            MobileAds.Initialize(this, GetString(Resource.String.app_id));
            SetContentView(Resource.Layout.activity_main);

            offer = Android.App.Application.Context.GetSharedPreferences("offer", FileCreationMode.Private);
            onstartActivity = true;
            // Reads an empty string when the "offer" preferences hold no end time.
            offerEndTime = offer.GetString("offerEndTime", string.Empty);

            //save server address

            ISharedPreferences server = Android.App.Application.Context.GetSharedPreferences("server", FileCreationMode.Private);
            ISharedPreferencesEditor serverEditor = server.Edit();
            serverEditor.PutString("address", address);
            // Commit writes synchronously, so the address is already stored when HomeActivity
            // later reads it.
            serverEditor.Commit();

            //screen animations
            Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;

            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar1);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // Menu icon in place of the up arrow; pressing it reaches OnOptionsItemSelected as
            // Android.Resource.Id.Home, which opens the drawer.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.menuicon);

            imageView = FindViewById<ImageView>(Resource.Id.offer_img);

            //floating action button
            Android.Support.Design.Widget.FloatingActionButton floatButton = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fab);
            floatButton.Click += FloatButton_Click;

            //below:side menu declarations

            drawerLayout = (DrawerLayout)FindViewById(Resource.Id.drawer_layout);
            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            navigationView.SetNavigationItemSelectedListener(this);

            //Tips
            StudyingTips = FindViewById<TextView>(Resource.Id.linktextview1);
            StudyingTips.Click += StudyingTips_Click;

            ExamsTips = FindViewById<TextView>(Resource.Id.linktextview2);
            ExamsTips.Click += ExamsTips_Click;            

            // Intilialize admobs
            loadInterAds();

            //display ads
            AdView mAdView = FindViewById<AdView>(Resource.Id.adView);
            mAdView.LoadAd(new AdRequest.Builder().Build());

            // checkUpdate is async void, so OnCreate returns before the server answers and the
            // dialog may appear later.
            checkUpdate();
        }

        /// <summary>
        /// Asks the server for the newest version and offers it when it differs from this one.
        /// </summary>
        private async void checkUpdate()
        {
            // A null or empty result ends the method with no dialog. Otherwise version, message
            // and link are read by name from the first element.
            object[] app = await new Requester(this).RequestAppVersion(null, address);
            if (app != null && app.Length > 0)
            {
                dynamic latest = app[0];
                version = (string)latest.version;
                message = (string)latest.message;
                link = (string)latest.link;
                // Plain string inequality, not an ordering. With an installed "2.0", a server
                // value of "2.1" or "1.9" both show the dialog, and only "2.0" does not.
                if (version != PackageManager.GetPackageInfo(PackageName, 0).VersionName)
                {
                    // The version and message are given through the static newInstance before the
                    // dialog instance is created.
                    UpdateDialog.newInstance(version, message);
                    dialog = new UpdateDialog();
                    dialog.Show(SupportFragmentManager.BeginTransaction(), "update");
                    dialog.onClick += Update_onClick;
                }
            }
        }

        /// <summary>
        /// The action "update" opens the stored link with ActionView; any other action dismisses
        /// the dialog created in checkUpdate.
        /// </summary>
        private void Update_onClick(object sender, UpdateApp e)
        {
            if (e.action == "update")
            {
                StartActivity(new Intent(Intent.ActionView, Uri.Parse(link)));
            }
            else
            {
                dialog.Dismiss();
            }
        }

        /// <summary>
        /// Loads one interstitial and one rewarded video, with unit ids from string resources.
        /// FloatButton_Click and OnBackPressed check IsLoaded on these before showing them.
        /// </summary>
        private void loadInterAds()
        {
            interAds = new InterstitialAd(this);
            interAds.AdUnitId = GetString(Resource.String.Interstitial__);
            //Load Interstitial ads
            interAds.LoadAd(new AdRequest.Builder().Build());
            //Rewarded Ads
            MainAwardVideo = MobileAds.GetRewardedVideoAdInstance(this);
            MainAwardVideo.LoadAd(GetString(Resource.String.Rewards__), new AdRequest.Builder().Build());
        }

        private void ExamsTips_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(ReadTipsActivity));
            //bundle
            intent.PutExtra("tips", tipsInfo());
            intent.PutExtra("tipstitle", "EXAMINATIONS TIPS");
            StartActivity(intent);
        }

        /// <summary>
        /// Returns fixed exam-tips text and also stores it in tipDetails.
        /// </summary>
        string tipsInfo()
        {
            tipDetails = "\n\nExam Tip #1\n\nWake up early so that you do not need to rush through having breakfast and getting ready.\n\nExam Tip #2\n\nCheck the venue and time of the exam to make sure that you have not confused the day/ time / venue.\n\nExam Tip #3\n\nHave a balanced breakfast and eat nothing risky(probably not the best day to have a super - hot curry!).Bananas are always a good option.\n\nExam Tip #4\n\nBefore leaving home, check that you have everything that you will need – ID, stationery, map to the exam venue, etc.\n\nExam Tip #5\n\nHead to the exam with plenty of time. A lot of unexpected events can happen on your way there and you do not want to be late!\n\nExam Tip #6\n\nIf there are people around who are panicking, avoid them. They are not doing you any favour!\n\nExam Tip #7\n\nGo to the toilet before the exam starts.Exams can be quite long and there is no time to waste.\n\nExam Tip #8\n\nRemember to write your name on the exam paper.You would not believe how many people have forgotten to do it!\n\nExam Tip #9\n\nRead all the questions carefully before starting and quickly plan how much time to allocate to each.\n\nExam Tip #10\n\nStart answering the questions that you feel most confident about. There is no need to answer the questions in order.\n\nExam Tip #11\n\nIf your brain freezes, just start writing anything and you will soon start remembering more details.\n\nExam Tip #12\n\nDon’t spend more time than you planned on a particular section / question or you might run out of time to answer other questions and gain those extra marks!Also, leave any questions that you are unsure about for the end.\n\nExam Tip #13\n\nDon’t be afraid to ask the examiner if you are not clear on a question.\n\nExam Tip #14\n\nUse every minute of the exam and if you have time left, review your answers before handing back the paper.\n\nExam Tip #15\n\nStay calm, you have done your homework and have nothing to fear!\n\n";

            return tipDetails;
        }

        private void StudyingTips_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(StudyingTipsActivity));
            StartActivity(intent);
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            //find menu
            MenuInflater.Inflate(Resource.Menu.mycustommenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            int id = item.ItemId;
            // Each case starts an external intent. After the switch, every item, including
            // unmatched ones, goes on to the base handler.
            switch (id)
            {
                //privacy
                case Resource.Id.action_privacy:
                    Uri uri0 = Uri.Parse("https://app-site.example/privacy/");
                    Intent intent0 = new Intent(Intent.ActionView);
                    intent0.SetData(uri0);
                    StartActivity(intent0);
                    break;
                case Resource.Id.action_moreapps:
                    // The market: scheme needs a store app. If none handles it, StartActivity
                    // throws ActivityNotFoundException and the web page for the same developer id
                    // is opened instead.
                    try
                    {
                        var browserIntent = new Intent(Intent.ActionView, Uri.Parse("market://dev?id=DEVELOPER_ID"));
                        StartActivity(browserIntent);
                    }
                    catch (ActivityNotFoundException ex)
                    {
                        var browserIntent = new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/dev?id=DEVELOPER_ID"));
                        StartActivity(browserIntent);
                    }
                    break;
                //emailus
                case Resource.Id.action_email:
                    Intent email = new Intent(Intent.ActionSend);
                    email.PutExtra(Intent.ExtraEmail, new string[] { "contact@app-support.example" });
                    email.PutExtra(Intent.ExtraSubject, "O-Level Necta Exams");
                    // The message/rfc822 type limits the chooser to apps that handle email.
                    email.SetType("message/rfc822");
                    StartActivity(Intent.CreateChooser(email, "Email us"));
                    break;
                //rate
                case Resource.Id.action_rate:
                    // Same fallback as the "more apps" case: the store app first, then the web
                    // page.
                    try
                    {
                        var browserIntent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=APP_PACKAGE_NAME"));
                        StartActivity(browserIntent);
                    }
                    catch (ActivityNotFoundException)
                    {
                        var browserIntent = new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=APP_PACKAGE_NAME"));
                        StartActivity(browserIntent);
                    }
                    break;
                //share
                case Resource.Id.action_share:
                    Intent sendIntent = new Intent(Intent.ActionSend);
                    sendIntent.SetType("text/html");
                    sendIntent.PutExtra(Intent.ExtraSubject, "O-Level Necta Exams");
                    sendIntent.PutExtra(Intent.ExtraText, "Hi friend" + " ," + "\nI found this usefull application it has got many Form Four Necta past exams and their solutions ,"
                                        + "\ndownload it here https://play.google.com/store/apps/details?id=APP_PACKAGE_NAME" + " " + "and " + "\n" + "share to other friends" + " ");
                    StartActivity(Intent.CreateChooser(sendIntent, "Share using"));
                    break;
                //side menu
                case Android.Resource.Id.Home:
                    drawerLayout.OpenDrawer(GravityCompat.Start);
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        //menu bottom
        private void FloatButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(HomeActivity));
            try
            {
                if (interAds.IsLoaded == true)
                {
                    interAds.AdListener = new InterAdsListener(this, intent, interAds);
                    interAds.Show();
                }
                //Rewards Ads
                else if (MainAwardVideo.IsLoaded == true)
                {
                    MainAwardVideo.RewardedVideoAdListener = new rewardsVideoListener(this, intent, MainAwardVideo, GetString(Resource.String.Rewards__));
                    MainAwardVideo.Show();
                }
                //if there is no ads
                else
                {
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.slideLeft, 0);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Sets the toolbar, its title and the menu icon again, and looks up the offer image and
        /// tip views each time the activity comes back to the front.
        /// </summary>
        protected override void OnResume()
        {
             base.OnResume();
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar1);
            SetSupportActionBar(toolbar);
            toolbar.Title = "O'Level Necta Exams";
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.menuicon);

            imageView = FindViewById<ImageView>(Resource.Id.offer_img);
            StudyingTips = FindViewById<TextView>(Resource.Id.linktextview1);
            ExamsTips = FindViewById<TextView>(Resource.Id.linktextview2);
        }
        /// <summary>
        /// Unlike FloatButton_Click, the listener gets a null intent here. When no interstitial is
        /// loaded, the exit dialog is shown and its exitEvent finishes the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (interAds.IsLoaded == true)
            {
                interAds.AdListener = new InterAdsListener(this, null, interAds);
                interAds.Show();
            }
            else
            {
                Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                ExitDialog dialog = new ExitDialog();
                dialog.Show(transaction, "exit");
                dialog.exitEvent += Exit_exitEvent;
            }

        }

        private void Exit_exitEvent(object sender, ExitEvents e)
        {
            Finish();
        }

        /// <summary>
        /// The drawer is closed before num2 (studying tips) or num3 (readme) is started. The return
        /// value comes from the base options-item handler for every item.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem menuItem)
        {
            int id = menuItem.ItemId;
            if (id == Resource.Id.num2)
            {
                //click studying tips
                drawerLayout.CloseDrawer(GravityCompat.Start);
                Intent intent = new Intent(this, typeof(StudyingTipsActivity));
                StartActivity(intent);
            }
            else if (id == Resource.Id.num3)
            {
                drawerLayout.CloseDrawer(GravityCompat.Start);
                StartActivity(new Intent(this, typeof(readmeActivity)));
            }
            return base.OnOptionsItemSelected(menuItem);
        }
    }
}
