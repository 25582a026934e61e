/*
 * Shows one subject's past papers: a list of years and, once a year is tapped, a list of exam
 * rows. The subject index, icons, colors and names come from the intent or the saved bundle.
 * Tapping an exam row looks up the subject and year in the local SQLite table. Depending on the
 * stored address, it either starts a worker thread that calls Requester behind a FetchDataDialog,
 * or opens ReadPapers, after an interstitial or rewarded ad when one is loaded. A "dclick" shared
 * preference lets one exam tap through at a time, and OnResume and the no-connection branches set
 * it back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using static System.Threading.Thread;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SQLite;
using Console = System.Console;
using Environment = System.Environment;

namespace Olevel_necta_exams
{
    /// <summary>
    /// Screen for one subject's papers; it holds the database connection, the ad objects and the
    /// fields that the background fetch methods read.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    class DetailsActivity : AppCompatActivity
    {
        /// <summary>
        /// Index of the chosen subject in subjects and colors. It comes from the intent (default 0)
        /// or the saved bundle, and tapping a year does not change it.
        /// </summary>
        private int position;
        /// <summary>
        /// Eighteen year labels, newest first, so year row 0 is "2017" and row 17 is "2000". A
        /// tapped row index reads this array, exams_icons and colors.
        /// </summary>
        string[] years = { "2017", "2016", "2015", "2014", "2013", "2012", "2011", "2010", "2009", "2008", "2007"
            , "2006", "2005", "2004", "2003","2002","2001","2000"};
        /// <summary>
        /// Subject names from the caller; subjects[position] is the title and the subject value
        /// used in the database query and in the Requester calls.
        /// </summary>
        string[] subjects;
        RecyclerView yearRecycler;
        CollapsingToolbarLayout toolbarLayout;
        AppBarLayout appbarLayout;
        private string[] exam;

        /// <summary>
        /// Label of the tapped year, e.g. "2015", used in the query. It is saved under the key
        /// "yearPosition" although it holds the label, not the index.
        /// </summary>
        private string selectedYear;
        /// <summary>
        /// Connection to Olevel.db, opened in OnCreate and closed in OnDestroy.
        /// </summary>
        SQLiteConnection db;
        CoordinatorLayout coordinatorLayout;
        LinearLayout linearlayout;
        String tip;
        String tipDetails;
        object paperYears;
        string[] examAddress;
        int databaseResponse;
        string address;
        private int _position;
        private Database database;
        /// <summary>
        /// Icon per year index (19 entries for 18 years), read with yrPosition; every row of the
        /// exam list shows the one icon for the tapped year.
        /// </summary>
        int[] exams_icons = {Resource.Mipmap.English, Resource.Drawable.paper , Resource.Mipmap.Physics,
         Resource.Mipmap.Chemistry, Resource.Mipmap.Biology, Resource.Mipmap.Commerce,
            Resource.Mipmap.Geography,Resource.Mipmap.History,Resource.Mipmap.Kiswahili,Resource.Mipmap.Mathematics,
             Resource.Mipmap.Pdf,Resource.Mipmap.Biology,Resource.Mipmap.Commerce,
            Resource.Mipmap.Geography,Resource.Mipmap.History,Resource.Mipmap.Kiswahili,Resource.Mipmap.Mathematics, Resource.Mipmap.Pdf, Resource.Mipmap.Pdf };
        /// <summary>
        /// Index of the last tapped year row.
        /// </summary>
        int yrPosition;
        InterstitialAd interAds;
        IRewardedVideoAd rewardsVideo;
        View view;
        string urlAddress;

        string _paperAddress, _solnAddress, _paper2rAddress, _soln2rAddress, _paper2aAddress, _soln2aAddress;
        /// <summary>
        /// Progress dialog of the current fetch. A new one is assigned just before each worker
        /// thread starts and is handed to Requester from that thread.
        /// </summary>
        public static FetchDataDialog dialog;
        /// <summary>
        /// Addresses copied from the matched database row. The worker methods read them after their
        /// thread starts, so they must be assigned before Start.
        /// </summary>
        string paperAddress, solnAddress, paper2rAddress, soln2rAddress, paper2aAddress, soln2aAddress;
        int triggeredPos;
        /// <summary>
        /// Year and subject of the paper being fetched or opened, read by the request methods on
        /// the worker thread.
        /// </summary>
        string paperYear_, subject_;
        private Android.Support.V4.App.FragmentTransaction frag;
        private Requester requester;
        string paper, year, paper_, paperName;
        LinearLayoutManager examRecyclerLayout;
        LinearLayoutManager yearRecyclerLayout;
        /// <summary>
        /// Year list scroll state taken in OnSaveInstanceState. It is kept only in this field, not
        /// in the bundle, so it lasts only as long as this instance.
        /// </summary>
        IParcelable yearState, examState;
        /// <summary>
        /// Public and static so the exam list can be reached without an instance; OnCreate
        /// reassigns it each time the activity is created.
        /// </summary>
        public static RecyclerView examRecycler;
        int[] icons, colors;
        Bundle dialogState;
        Requester requeter;
        ISharedPreferences offer = Application.Context.GetSharedPreferences("offer", FileCreationMode.Private);
        ExamsRecyclerAdapter examAdapter;
        ISharedPreferences sharedPref;
        ISharedPreferencesEditor editsharedPref, editoffer;
        string offerEndTime;
        TimeSpan span;
        rewardsVideoListener videoListener;
        /// <summary>
        /// Value read from the "dclick" preference at each exam tap and passed to Requester; it is
        /// set to false when no database row matches.
        /// </summary>
        bool click = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.detail_view);

            // Initialized before loadInterAds and the banner request below make their first ad
            // loads.
            MobileAds.Initialize(this, GetString(Resource.String.admob_app_id));
            Window.Attributes.WindowAnimations = Resource.Style.Animation_Activity;


            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);


            // On recreation the arrays and indexes come from the bundle written by
            // OnSaveInstanceState; on first start they come from the intent.
            if (savedInstanceState != null)
            {
                icons = savedInstanceState.GetIntArray("icons");
                colors = savedInstanceState.GetIntArray("colors");
                subjects = savedInstanceState.GetStringArray("subjects");
                position = savedInstanceState.GetInt("position");
                selectedYear = savedInstanceState.GetString("yearPosition");
            }
            else
            {
                // The caller puts each array in its own bundle extra. If any of the three is
                // missing, the Get calls below fail on a null bundle.
                Bundle iconsBundle = Intent.GetBundleExtra("bundlei");
                Bundle colorsBundle = Intent.GetBundleExtra("bundlec");
                Bundle subjectBundle = Intent.GetBundleExtra("bundles");
                icons = iconsBundle.GetIntArray("icons");
                colors = colorsBundle.GetIntArray("colors");
                subjects = subjectBundle.GetStringArray("subjects");
                position = Intent.GetIntExtra("position", 0);
            }
            // Server base URL. With the empty default, a download URL is just the stored paper
            // address.
            ISharedPreferences server = Application.Context.GetSharedPreferences("server", FileCreationMode.Private);
            urlAddress = server.GetString("address", "");

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.looktoolbar);
            SetSupportActionBar(toolbar);
            toolbarLayout = FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsingtbb);

            // The title starts as the subject alone and gains the year once one is tapped.
            toolbarLayout.SetTitle(subjects[position]);

            appbarLayout = FindViewById<AppBarLayout>(Resource.Id.appBarLayout);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            // Here the color is picked by subject index. After a year tap it is picked by year
            // index instead, so colors needs an entry for every year row that can be tapped.
            appbarLayout.SetBackgroundResource(colors[position]);

            yearRecycler = FindViewById<RecyclerView>(Resource.Id.recyclerview);
            // Year rows show the icons passed in by the caller.
            YearRecyclerAdaptercs year_adapter = new YearRecyclerAdaptercs(this.years, this.icons);
            yearRecycler.SetAdapter(year_adapter);
            yearRecyclerLayout = new LinearLayoutManager(this);
            yearRecycler.SetLayoutManager(yearRecyclerLayout);
            yearRecycler.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
            year_adapter.ItemClick += YearAdapter_ItemClick;


            examRecycler = FindViewById<RecyclerView>(Resource.Id.examRecyclerview);
            // Database file in the app's personal folder. CreateTable makes the table only if it
            // is missing, so existing rows are kept.
            string sqlDatabase = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Olevel.db");
            db = new SQLiteConnection(sqlDatabase, true);
            db.CreateTable<Database>();

            view = FindViewById<View>(Resource.Id.mview);
            view.SetBackgroundResource(colors[position]);



         

            loadInterAds();



            // Opens the exam-tap gate: a tap goes ahead only while "dclick" is true.
            sharedPref = base.Application.GetSharedPreferences("dclick", FileCreationMode.Private);
            editsharedPref = sharedPref.Edit();
            editsharedPref.PutBoolean("dclick", true);
            editsharedPref.Commit();

            AdView adView = FindViewById<AdView>(Resource.Id.adView);
            // The banner in the layout gets its own request, separate from the interstitial and
            // rewarded ads.
            adView.LoadAd(new AdRequest.Builder().Build());

        }

        /// <summary>
        /// Loads one interstitial and one rewarded video. The tap, Up and back handlers use
        /// whichever is loaded at that moment, interstitial first.
        /// </summary>
        void loadInterAds()
        {
            interAds = new InterstitialAd(this);
            interAds.AdUnitId = GetString(Resource.String.mock_exams_inter);
            interAds.LoadAd(new AdRequest.Builder().Build());

            rewardsVideo = MobileAds.GetRewardedVideoAdInstance(this);
            rewardsVideo.LoadAd(GetString(Resource.String.rewarded_ad_unit_id), new AdRequest.Builder().Build());
        }
        /// <summary>
        /// Fills the exam list for the tapped year. For subject "PHYSICS" and year row 2,
        /// selectedYear becomes "2015" and the title "PHYSICS 2015". colors[2] paints the bar and
        /// strip, and the list gets three rows showing exams_icons[2].
        /// </summary>
        private void YearAdapter_ItemClick(object sender, YearRecyclerAdaptercsClickEventArgs e)
        {
            
            yrPosition = e.Position;
            selectedYear = years[e.Position];
            toolbarLayout.SetTitle(subjects[position] + " " + years[e.Position]);
            appbarLayout.SetBackgroundResource(colors[e.Position]);
            view.SetBackgroundResource(colors[e.Position]);
            // A new adapter and layout manager are made on every year tap. ExamAdapter_ItemClick
            // is attached only to the new adapter, so one tap fires it once.
            examAdapter = new ExamsRecyclerAdapter(exams(subjects[position]), exams_icons[yrPosition]);
            examRecycler.SetAdapter(examAdapter);

            examRecyclerLayout = new LinearLayoutManager(this);
            examRecycler.SetLayoutManager(examRecyclerLayout);
            examAdapter.ItemClick += ExamAdapter_ItemClick;
        }

        /// <summary>
        /// Handles an exam row tap. It reads the matching database row: row 0 uses the paperAddress
        /// and solnAddress columns, row 1 the paper2r columns and row 2 the paper2a columns. With
        /// no matching row it requests the paper from the server.
        /// </summary>
        private void ExamAdapter_ItemClick(object sender, ExamsRecyclerAdapterClickEventArgs e)
        {
            

        
            // Gate: when "dclick" is false the tap does nothing. OnCreate, OnResume and every
            // no-connection branch set it back to true.
            ISharedPreferences sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
            click = sh.GetBoolean("dclick",true);
            if(click) {
            
            // Cleared before any work starts, so further taps are ignored while this one is
            // handled.
            sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
            editsharedPref = sh.Edit();
            editsharedPref.PutBoolean("dclick", false);
            editsharedPref.Commit();
                // Matches by subject name and year label, e.g. "PHYSICS" and "2015". Every
                // matching row is handled in turn, so duplicate rows would each run the branch for
                // the tapped row.
                List<Database> allLines = db.Query<Database>("SELECT * FROM papers WHERE subject=? AND paperYear=?  ", subjects[position],
        selectedYear);
               // The else further down belongs to this if: with zero rows the paper is requested
               // from the server instead.
               if(allLines.Count!=0)
                foreach (var line in allLines)
                {
                    if (e.Position == 0)
                    {
                        paperAddress = line.paperAddress;
                        solnAddress = line.solnAddress;
                        paperYear_ = line.paperYear;
                        subject_ = line.subject;

                        // An address containing "uploads" is downloaded on a worker thread from
                        // the server base URL joined with this address.
                        if (paperAddress.Contains("uploads"))
                        {
                            // The dialog is created and shown before the thread starts, because
                            // the worker passes the static dialog field on to Requester.
                            if (new DetectConnection(this).connectionState())
                            {

                                frag = SupportFragmentManager.BeginTransaction();
                                dialog = new FetchDataDialog();
                                dialog.Show(frag, "fetch2");
                                System.Threading.Thread downloadThread = new System.Threading.Thread(downloadpaper);
                                downloadThread.Start();

                            }
                            else
                            {

                                // Without a connection nothing starts, so the gate is reopened to
                                // allow another tap.
                                sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sh.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                            }


                        }
                        else if (paperAddress == "")
                        {
                            if (new DetectConnection(this).connectionState())
                            {

                                frag = SupportFragmentManager.BeginTransaction();
                                dialog = new FetchDataDialog();
                                dialog.Show(frag, "fetch2");
                                System.Threading.Thread requestoneThread = new System.Threading.Thread(requestonePaper);
                                requestoneThread.Start();

                            }
                            else
                            {

                                sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sh.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                            }


                        }
                        else
                        {  
                            // Any other address is passed to ReadPapers unchanged; paperColumn
                            // names the solution column that goes with this row.
                            Intent intent = new Intent(this, typeof(ReadPapers));
                            intent.PutExtra("subject", subject_);
                            intent.PutExtra("position", e.Position);
                            intent.PutExtra("paperYear", paperYear_);
                            intent.PutExtra("paperAddress", paperAddress);
                            intent.PutExtra("solnAddress", solnAddress);
                            intent.PutExtra("paperColumn", "solnAddress");

                            // Ad order is interstitial if loaded, then rewarded video if loaded,
                            // otherwise the reader starts at once. In both ad cases the intent
                            // goes to the listener instead of being started here.
                            if (interAds.IsLoaded)
                            {
                                interAds.AdListener = new InterAdsListener(this, intent, interAds);
                                interAds.Show();
                            }
                            else if(rewardsVideo.IsLoaded){
                                rewardsVideo.RewardedVideoAdListener=new rewardsVideoListener(this, intent,rewardsVideo, GetString (Resource.String.mock_exams_rewarded));
                                rewardsVideo.Show();
                            }
                            else {
                                StartActivity(intent);
                                OverridePendingTransition(Resource.Animation.send_in_up, 0);
                            }
                        }
                    }
                    else if (e.Position == 1)
                    {
                        // Row 1 reads the paper2r columns; the download, request and open steps
                        // are the same as for row 0.
                        paper2rAddress = line.paper2rAddress;
                        soln2rAddress = line.soln2rAddress;
                        paperYear_ = line.paperYear;
                        subject_ = line.subject;

                        if (paper2rAddress.Contains("uploads"))
                        {
                            if (new DetectConnection(this).connectionState())
                            {

                                frag = SupportFragmentManager.BeginTransaction();
                                dialog = new FetchDataDialog();
                                dialog.Show(frag, "fetch2");
                                System.Threading.Thread download2Thread = new System.Threading.Thread(downloadPaper2r);
                                download2Thread.Start();

                            }
                            else
                            {

                                sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sh.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                            }

                            
                        }
                        else if (paper2rAddress == "")
                        {
                            if (new DetectConnection(this).connectionState())
                            {

                                frag = SupportFragmentManager.BeginTransaction();
                                dialog = new FetchDataDialog();
                                dialog.Show(frag, "fetch2");
                                System.Threading.Thread request2Thread = new System.Threading.Thread(requestonePaper2r);
                                request2Thread.Start();

                            }
                            else
                            {

                                sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sh.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                            }


                        }
                        else
                        {
                            Intent intent = new Intent(this, typeof(ReadPapers));
                            intent.PutExtra("subject", subject_);
                            intent.PutExtra("position", e.Position);
                            intent.PutExtra("paperYear", paperYear_);
                            intent.PutExtra("paperAddress", paper2rAddress);
                            intent.PutExtra("solnAddress", soln2rAddress);
                            intent.PutExtra("paperColumn", "soln2rAddress");

                            if (interAds.IsLoaded)
                            {
                                interAds.AdListener = new InterAdsListener(this, intent, interAds);
                                interAds.Show();
                            }
                            else if (rewardsVideo.IsLoaded)
                            {
                                rewardsVideo.RewardedVideoAdListener = new rewardsVideoListener(this, intent, rewardsVideo, GetString(Resource.String.mock_exams_rewarded));
                                rewardsVideo.Show();
                            }
                            else
                            {
                                StartActivity(intent);
                                OverridePendingTransition(Resource.Animation.send_in_up, 0);
                            }
                        }
                    }
                    else if (e.Position == 2)
                    {
                        // Row 2 reads the paper2a columns, with the same three cases.
                        paper2aAddress = line.paper2aAddress;
                        soln2aAddress = line.soln2aAddress;
                        paperYear_ = line.paperYear;
                        subject_ = line.subject;

                        if (paper2aAddress.Contains("uploads"))
                        {
                            if (new DetectConnection(this).connectionState())
                            {

                                frag = SupportFragmentManager.BeginTransaction();
                                dialog = new FetchDataDialog();
                                dialog.Show(frag, "fetch2");
                                System.Threading.Thread download3Thread = new System.Threading.Thread(downloadPaper2a);
                                download3Thread.Start();

                            }
                            else
                            {

                                sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sh.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                            }

                            
                        }
                        else if (paper2aAddress == "")
                        {
                            if (new DetectConnection(this).connectionState())
                            {

                                frag = SupportFragmentManager.BeginTransaction();
                                dialog = new FetchDataDialog();
                                dialog.Show(frag, "fetch2");
                                System.Threading.Thread request3Thread = new System.Threading.Thread(requestonePaper2a);
                                request3Thread.Start();

                            }
                            else
                            {

                                sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                                editsharedPref = sh.Edit();
                                editsharedPref.PutBoolean("dclick", true);
                                editsharedPref.Commit();
                                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                            }


                        }
                        else
                        {
                            Intent intent = new Intent(this, typeof(ReadPapers));
                            intent.PutExtra("subject", subject_);
                            intent.PutExtra("position", e.Position);
                            intent.PutExtra("paperYear", paperYear_);
                            intent.PutExtra("paperAddress", paper2aAddress);
                            intent.PutExtra("solnAddress", soln2aAddress);
                            intent.PutExtra("paperColumn", "soln2aAddress");

                            if (interAds.IsLoaded)
                            {
                                interAds.AdListener = new InterAdsListener(this, intent, interAds);
                                interAds.Show();
                            }
                            else if (rewardsVideo.IsLoaded)
                            {
                                rewardsVideo.RewardedVideoAdListener = new rewardsVideoListener(this, intent, rewardsVideo, GetString(Resource.String.mock_exams_rewarded));
                                rewardsVideo.Show();
                            }
                            else
                            {
                                StartActivity(intent);
                                OverridePendingTransition(Resource.Animation.send_in_up, 0);
                            }
                        }
                    }


                }

else {
                // No row exists for this subject and year. click is set to false before the
                // request thread reads it, and the year and subject come from the current
                // selection rather than from a row.
                click = false;
                paperYear_ = selectedYear;

                subject_ = subjects[position];
                if (new DetectConnection(this).connectionState())
                {


                    frag = SupportFragmentManager.BeginTransaction();
                    dialog = new FetchDataDialog();
                    // The tag here differs from the one used when a row exists; the thread started
                    // depends only on which exam row was tapped.
                    dialog.Show(frag, "fetch7");
                    if (e.Position == 0)
                    {
                        System.Threading.Thread request4Thread = new System.Threading.Thread(requestonePaper);
                        request4Thread.Start();
                    }
                    else if (e.Position == 1)
                    {
                        System.Threading.Thread request5Thread = new System.Threading.Thread(requestonePaper2r);
                        request5Thread.Start();
                    }
                    else if (e.Position == 2)
                    {
                        System.Threading.Thread request6Thread = new System.Threading.Thread(requestonePaper2a);

                        request6Thread.Start();
                    }

                }
                else
                {

                    sh = Application.Context.GetSharedPreferences("dclick", FileCreationMode.Private);
                    editsharedPref = sh.Edit();
                    editsharedPref.PutBoolean("dclick", true);
                    editsharedPref.Commit();
                    Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                }
            }
            }
        }
        
        /// <summary>
        /// Runs on its own thread at background priority. It asks Requester for the row-1 paper by
        /// the column name "paper2rAddress", passing the current soln2rAddress, dialog and click.
        /// </summary>
        private void requestonePaper2r()
        {
            Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
            requester = new Requester(this);
            requester.requestOneSubject(subject_, paperYear_, urlAddress, "paper2rAddress", soln2rAddress, dialog,click);
        }
        /// <summary>
        /// Same as above for the row-2 paper, column "paper2aAddress".
        /// </summary>
        private void requestonePaper2a()
        {
            Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
            requester = new Requester(this);
            requester.requestOneSubject(subject_, paperYear_, urlAddress, "paper2aAddress", soln2aAddress, dialog,click);
        }
        /// <summary>
        /// Worker for row 0. The URL is urlAddress followed directly by the stored address, with no
        /// separator added. The two column names tell Requester which fields the paper and solution
        /// belong to.
        /// </summary>
        private void downloadpaper()
        {
            Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
            requester = new Requester(this);
            requester.downloadFile(urlAddress+paperAddress, paperAddress, solnAddress, subjects[position], paperYear_, "paperAddress", "solnAddress", dialog,click);
        }

        /// <summary>
        /// Request worker for row 0, reached both for an empty stored address and when no row
        /// exists.
        /// </summary>
        private void requestonePaper()
        {
            Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
            requester = new Requester(this);
            requester.requestOneSubject(subject_, paperYear_, urlAddress, "paperAddress", solnAddress, dialog,click);
        }
        private void downloadPaper2a()
        {
            Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
            requester = new Requester(this);
            requester.downloadFile(urlAddress+paper2aAddress, paper2aAddress, soln2aAddress, subjects[position], paperYear_, "paper2aAddress", "soln2aAddress",dialog,click);
        }
        /// <summary>
        /// Worker for row 1, built like downloadpaper but with the paper2r columns.
        /// </summary>
        private void downloadPaper2r()
        {
            requester = new Requester(this);
            requester.downloadFile(urlAddress+paper2rAddress, paper2rAddress, soln2rAddress, subjects[position], paperYear_, "paper2rAddress", "soln2rAddress",dialog,click);
        }
        /// <summary>
        /// Writes the arrays, the subject index and the year label that OnCreate reads back; the
        /// year list state goes only to yearState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            yearState = yearRecyclerLayout.OnSaveInstanceState();
            outState.PutInt("position", position);
            outState.PutIntArray("icons", icons);
            outState.PutIntArray("colors", colors);
            outState.PutStringArray("subjects", subjects);
            outState.PutString("yearPosition", selectedYear);
        }
        /// <summary>
        /// Reapplies the year list scroll position when this instance has captured one.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            if (yearState != null)
            {
                yearRecyclerLayout.OnRestoreInstanceState(yearState);

            }

        }
        /// <summary>
        /// Exam row labels: "PHYSICS", "CHEMISTRY" and "BIOLOGY" give three rows, any other name
        /// gives one. The match is exact and case-sensitive, so "Physics" gets one row. The row
        /// index is what ExamAdapter_ItemClick maps to address columns.
        /// </summary>
        private String[] exams(string examName)
        {

            if (examName == "PHYSICS" || examName == "CHEMISTRY" || examName == "BIOLOGY")
            {
                exam = new string[] { "PAPER ", "PRACTICAL 2A", "PRACTICAL 2B" };

            }
            else
            {
                exam = new string[] { "PAPER" };
            }

            return exam;
        }
        /// <summary>
        /// Column names in the same order as the exam rows. This method and markingAddress both
        /// overwrite the shared examAddress field.
        /// </summary>
        private String[] examsAddress(string examName)
        {
            if (examName == "PHYSICS" || examName == "CHEMISTRY" || examName == "BIOLOGY")
            {
                examAddress = new string[] { "paperAddress", "paper2rAddress", "paper2aAddress" };

            }
            else
            {
                examAddress = new string[] { "paperAddress" };
            }
            return examAddress;
        }
        /// <summary>
        /// Solution column names, in the same row order as examsAddress.
        /// </summary>
        private String[] markingAddress(string examName)
        {
            if (examName == "PHYSICS" || examName == "CHEMISTRY" || examName == "BIOLOGY")
            {
                examAddress = new string[] { "solnAddress", "soln2rAddress", "soln2aAddress" };

            }
            else
            {
                examAddress = new string[] { "solnAddress" };
            }
            return examAddress;
        }
        /// <summary>
        /// Up button: shows a loaded interstitial with no intent to start; otherwise it finishes
        /// the activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
           
            
            if (id == Android.Resource.Id.Home)
            { 
               
                if (interAds.IsLoaded) {
                        interAds.AdListener = new InterAdsListener(this, null, interAds);
                        interAds.Show();
                    }
                    else
                    {
                        Finish(); 
                        
                    }
            }
            // Runs for every item, including Home after the ad is shown or Finish is called.
            return base.OnOptionsItemSelected(item);

        }
      
        
        /// <summary>
        /// Reopens the exam-tap gate each time the screen returns, for example after ReadPapers
        /// closes. It then restores or rebuilds the year list.
        /// </summary>
        protected override void OnResume()
        {

            base.OnResume();
            sharedPref = base.Application.GetSharedPreferences("dclick", FileCreationMode.Private);
            editsharedPref = sharedPref.Edit();
            editsharedPref.PutBoolean("dclick", true);
            editsharedPref.Commit();
            // With no saved layout state, the year list is rebuilt from the intent, which again
            // needs all three bundles present; the divider is added only once.
            if (yearState!=null)
            {

                yearRecyclerLayout.OnRestoreInstanceState(yearState);
            }

            

            else
            {
                 
                Bundle iconsBundle = Intent.GetBundleExtra("bundlei");
                Bundle colorsBundle = Intent.GetBundleExtra("bundlec");
                Bundle subjectBundle = Intent.GetBundleExtra("bundles");
                icons = iconsBundle.GetIntArray("icons");
                colors = colorsBundle.GetIntArray("colors");
                subjects = subjectBundle.GetStringArray("subjects");
                position = Intent.GetIntExtra("position", 0);

                yearRecycler = FindViewById<RecyclerView>(Resource.Id.recyclerview);
                // On first start this runs right after OnCreate, because yearState is still null,
                // so the year adapter set there is replaced.
                YearRecyclerAdaptercs year_adapter = new YearRecyclerAdaptercs(this.years, this.icons);
                yearRecycler.SetAdapter(year_adapter);

                yearRecyclerLayout = new LinearLayoutManager(this);

                yearRecycler.SetLayoutManager(yearRecyclerLayout);
                if (yearRecycler.ItemDecorationCount == 0)
                {
                    yearRecycler.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
                }
                year_adapter.ItemClick += YearAdapter_ItemClick;


            }
            
            
        }

        /// <summary>
        /// Closes the SQLite connection opened in OnCreate.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            db.Close();
        }
    
        /// <summary>
        /// Back shows a loaded interstitial, with no intent, instead of leaving; otherwise the
        /// default back handling runs.
        /// </summary>
        public override void OnBackPressed()
        {

            if (interAds.IsLoaded) {
                interAds.AdListener = new InterAdsListener(this, null, interAds);
                interAds.Show();
            }
            else
            {

                base.OnBackPressed();
                
            }
        }
        }
}
