/*
 * Shows the list of exam subjects and, when a row is tapped, either opens DetailsActivity for that
 * subject or, if the local SQLite table has no rows for it, downloads them on a background thread
 * while a progress dialog is shown. A boolean "hclick" in shared preferences works as a one-tap
 * gate. OnCreate and OnResume set it to true, Adapter_ItemClick goes ahead only while it is true
 * and clears it at once, and the offline branch sets it back. The server address comes from the
 * "server" preferences that MainActivity.OnCreate writes. The subjects, icons and colors arrays
 * are indexed by row position and passed whole to DetailsActivity or Requester.
 */
using Android.App;
using Android.Gms.Ads;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using SQLite;
using System;
using System.IO;
using AlertDialog = Android.App.AlertDialog;
using Context = Android.Content.Context;
using FloatingActionButton = Android.Support.Design.Widget.FloatingActionButton;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Intent = Android.Content.Intent;
using ISharedPreferences = Android.Content.ISharedPreferences;
using ISharedPreferencesEditor = Android.Content.ISharedPreferencesEditor;
using Toast = Android.Widget.Toast;
using Android.Graphics;
using Android.Content;

namespace Olevel_necta_exams
{
    [Activity(Label = "HomeActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    class HomeActivity : AppCompatActivity
    {
        View view;
        /// <summary>
        /// Opened on Olevel.db in OnCreate, queried on each accepted tap and closed in OnDestroy.
        /// </summary>
        SQLiteConnection db;
        /// <summary>
        /// The row position indexes this array, and the same index is used in icons and colors, so
        /// reordering one array means reordering all three. Each name is also the value matched
        /// against the subject column of papers and passed to Requester.
        /// </summary>
        string[] subjects = { "PHYSICS", "CHEMISTRY", "BIOLOGY", "MATHEMATICS", "ENGLISH", "GEOGRAPHY", "KISWAHILI", "HISTORY", "CIVICS", "COMMERCE","BOOK_KEEPING","EXTRA"};
        /// <summary>
        /// Entry i is the icon shown beside subjects[i]. The adapter's ItemCount is
        /// subjects.Length, so only the first twelve entries appear in the list. The whole array is
        /// still forwarded to DetailsActivity and Requester.
        /// </summary>
        int[] icons = {
                            Resource.Drawable.phys,
                            Resource.Drawable.chem,
                            Resource.Drawable.bio,
                            Resource.Drawable.math,
                            Resource.Drawable.english,
                            Resource.Drawable.geo,

                            Resource.Drawable.kiswa,
                            Resource.Drawable.hist,
                            Resource.Drawable.civics,
                            Resource.Drawable.comm,
                            Resource.Drawable.book,
                            Resource.Drawable.english,

                            Resource.Drawable.geo,
                            Resource.Drawable.kiswa,
                            Resource.Drawable.hist,
                            Resource.Drawable.civics,
                            Resource.Drawable.comm,
                            Resource.Drawable.book,
                            Resource.Drawable.book
                        };
        /// <summary>
        /// Nothing in this class draws with these colors. They are only forwarded, by the same
        /// index as subjects, to DetailsActivity and Requester.
        /// </summary>
        int[] colors = {    Resource.Color.maroon,
                            Resource.Color.maroon2,
                            Resource.Color.blue,
                            Resource.Color.cyan,
                            Resource.Color.orange,
                            Resource.Color.bottle,
                            Resource.Color.yellows,
                            Resource.Color.tomato,
                            Resource.Color.violet,
                            Resource.Color.darkred,
                            Resource.Color.purple,
                            Resource.Color.orange,

                            Resource.Color.bottle,
                            Resource.Color.yellows,
                            Resource.Color.tomato,
                            Resource.Color.violet,
                            Resource.Color.darkred,
                            Resource.Color.purple,
                            Resource.Color.purple
                        };
        /// <summary>
        /// Server base address read from preferences in OnCreate. It is an empty string if the key
        /// was never saved.
        /// </summary>
        string address;
        Database database;
        string _paperAddress, _solnAddress, _soln2rAddress, _paper2rAddress, _paper2aAddress, _soln2aAddress;
        int databaseResponse;
        /// <summary>
        /// Last tapped row. DoRequest reads it on the worker thread, so it has to be set before
        /// that thread is started.
        /// </summary>
        int position_;
        string subject_, paperYear_;
        string paperAddress_, solnAddress_, paper2rAddress_, paper2aAddress_, soln2rAddress_, soln2aAddress_;
        /// <summary>
        /// Progress dialog shown while a download runs; it is handed to Requester with the other
        /// request arguments.
        /// </summary>
        FetchDataDialog dialog;
        LinearLayoutManager recyclerLayout;
        /// <summary>
        /// Scroll state of the layout manager, kept in this field rather than in the Bundle.
        /// OnResume restores it when it is not null.
        /// </summary>
        IParcelable recyclerState;
        public static RecyclerView recycler;
        HomeRecyclerAdapter adapter;
        FragmentTransaction frag;
        Intent intent;
        /// <summary>
        /// Value of the "hclick" flag as read at tap time; it is passed on to Requester.
        /// </summary>
        bool click = true;

        //click flag in sharedpreferences
        ISharedPreferences sharedPref;
        ISharedPreferencesEditor editsharedPref;
        /// <summary>
        /// SetContentView must run before any FindViewById call below, because each lookup searches
        /// the inflated home layout.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.home);

            //get server address
            ISharedPreferences server = Android.App.Application.Context.GetSharedPreferences("server", FileCreationMode.Private);
            address = server.GetString("address", string.Empty);

            Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;

            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar1);
            SetSupportActionBar(toolbar);
            // The up arrow comes back to OnOptionsItemSelected as Android.Resource.Id.Home, which
            // finishes this activity.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            Android.Support.Design.Widget.CollapsingToolbarLayout toolBarLayout = FindViewById<Android.Support.Design.Widget.CollapsingToolbarLayout>(Resource.Id.toolbarLayout);
            toolBarLayout.SetTitle("O'Level Necta Exams");

            //recycler designs

            recycler = FindViewById<RecyclerView>(Resource.Id.recyclerViewhm);
            // The adapter binds by position, so the row count equals subjects.Length.
            adapter = new HomeRecyclerAdapter(subjects,icons);
            recycler.SetAdapter(adapter);
            recyclerLayout = new LinearLayoutManager(this);
            recycler.SetLayoutManager(recyclerLayout);
            // Decorations accumulate on a RecyclerView, which is why OnResume adds a divider only
            // when ItemDecorationCount is zero.
            recycler.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
            adapter.ItemClick += Adapter_ItemClick;


            Android.Support.Design.Widget.FloatingActionButton floatButton = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.tipFloatingButton);
            floatButton.Click += FloatButton_Click;

            //database

            string sqliteFileName = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Olevel.db");

            db = new SQLiteConnection(sqliteFileName);
            // sqlite-net's CreateTable creates the table for Database only if it is missing, so
            // existing downloaded rows survive a restart.
            db.CreateTable<Database>();

            //loadingAds
            LoadingAds();

            //set click flag
            sharedPref = ApplicationContext.GetSharedPreferences("hclick", FileCreationMode.Private);
            editsharedPref = sharedPref.Edit();
            // Opens the gate so the first tap after launch is accepted.
            editsharedPref.PutBoolean("hclick",true);
            editsharedPref.Commit();
        }

        /// <summary>
        /// Sends a default ad request to the bottom banner and looks up the ads loading layout.
        /// </summary>
        void LoadingAds()
        {
            AdView mAdView = FindViewById<AdView>(Resource.Id.HomeBottomAds);
            mAdView.LoadAd(new AdRequest.Builder().Build());

            view = FindViewById<View>(Resource.Id.adsloadinglayout);
        }

        private void FloatButton_Click(object sender, EventArgs e)
        {
            FragmentTransaction trans = SupportFragmentManager.BeginTransaction();
            TipsDialog tipDialog = new TipsDialog();
            // newInstance is called on the TipsDialog type with the title and category text, not
            // on tipDialog, and it runs before Show.
            TipsDialog.newInstance(this, "tips details", "EXAMINATION");
            tipDialog.Show(trans, "Tips");
            tipDialog.onCancel += Tips_onCancel;
        }

        private void Tips_onCancel(object sender, onCncelDialog e)
        {
            
        }

        /// <summary>
        /// Example: tapping row 2 while the flag is true clears the flag and queries papers for
        /// "BIOLOGY". With zero rows and a connection, the dialog is shown and DoRequest runs on a
        /// new thread. With zero rows and no connection, the flag is reset and a toast is shown.
        /// With rows, DetailsActivity opens with position 2.
        /// </summary>
        private void Adapter_ItemClick(object sender, HomeRecyclerAdapterClickEventArgs e)
        {
            position_ = e.Position;

            ISharedPreferences sharedPref = ApplicationContext.GetSharedPreferences("hclick", FileCreationMode.Private);
            // A missing key reads as true, so a tap is accepted even if the flag was never
            // written.
            click = sharedPref.GetBoolean("hclick", true);
            // A second tap before OnResume or the offline reset sees false and is ignored, so one
            // tap cannot start two downloads or two detail screens.
            if (click == true)
            {
                //set click flag
                sharedPref = ApplicationContext.GetSharedPreferences("hclick", FileCreationMode.Private);
                editsharedPref = sharedPref.Edit();
                editsharedPref.PutBoolean("hclick", false);
                editsharedPref.Commit();

                // The subject is bound through the ? placeholder instead of being concatenated
                // into the SQL.
                var vals = db.Query<Database>("SELECT * FROM papers WHERE subject=?", subjects[e.Position]);
                if (vals.Count == 0)
                {
                    //check internet connection
                    if (new DetectConnection(this).connectionState() == true)
                    {
                        FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                        dialog = new FetchDataDialog();
                        dialog.Show(transaction, "fetch1");
                        // The network request runs off the UI thread. The dialog was shown first,
                        // on the UI thread, because DoRequest only hands it to Requester.
                        System.Threading.Thread thread = new System.Threading.Thread(DoRequest);
                        thread.Start();
                    }
                    else
                    {
                        //set click flag
                        sharedPref = ApplicationContext.GetSharedPreferences("hclick", FileCreationMode.Private);
                        editsharedPref = sharedPref.Edit();
                        editsharedPref.PutBoolean("hclick", true);
                        editsharedPref.Commit();
                        Toast.MakeText(this, "No internet connection", Android.Widget.ToastLength.Short).Show();
                    }
                }
                else
                {
                    intent = new Intent(this, typeof(DetailsActivity));

                    //fowar bundle object to read paper
                    Bundle bundle1 = new Bundle();
                    Bundle bundle3 = new Bundle();
                    Bundle bundle2 = new Bundle();

                    // The three arrays travel in separate bundles keyed "bundles", "bundlei" and
                    // "bundlec", plus the plain "position" extra. DetailsActivity has to read the
                    // same keys.
                    bundle2.PutStringArray("subjects", subjects);
                    bundle1.PutIntArray("icons", icons);
                    bundle3.PutIntArray("colors", colors);

                    intent.PutExtra("bundlei", bundle1);
                    intent.PutExtra("bundlec", bundle3);
                    intent.PutExtra("bundles", bundle2);
                    intent.PutExtra("position", position_);

                    StartActivity(intent);

                    OverridePendingTransition(Resource.Animation.slideRight, 0);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread started in Adapter_ItemClick and lowers that thread's priority
        /// before the request. It reads position_, address, dialog and click as they stand when it
        /// runs.
        /// </summary>
        void DoRequest()
        {
            Android.OS.Process.SetThreadPriority(ThreadPriority.Background);
            Requester request = new Requester(this);
            request.RequestSubjectExams(address, subjects[position_],dialog, subjects, icons,colors, position_, click);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }


        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Captured after the base call into a field; the Bundle itself gets nothing from this
            // method.
            recyclerState = recyclerLayout.OnSaveInstanceState();
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            recyclerLayout.OnRestoreInstanceState(recyclerState);
        }
        /// <summary>
        /// Reopening the gate here makes the list tappable again when the user returns from
        /// DetailsActivity or after a download.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            sharedPref = ApplicationContext.GetSharedPreferences("hclick", FileCreationMode.Private);
            editsharedPref = sharedPref.Edit();
            editsharedPref.PutBoolean("hclick",true);
            editsharedPref.Commit();
            // When no saved state exists, the list is built again with a new adapter and layout
            // manager; the divider decoration is added to the RecyclerView only once.
            if (recyclerState != null)
            {
                recyclerLayout.OnRestoreInstanceState(recyclerState);
            }
            else 
            {
                recycler = FindViewById<RecyclerView>(Resource.Id.recyclerViewhm);
                adapter = new HomeRecyclerAdapter(subjects, icons);
                recycler.SetAdapter(adapter);
                recyclerLayout = new LinearLayoutManager(this);
                recycler.SetLayoutManager(recyclerLayout);
                if (recycler.ItemDecorationCount == 0)
                {
                    recycler.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
                }
                // The handler is attached to the new adapter; the previous adapter, with its own
                // subscription, is replaced by SetAdapter.
                adapter.ItemClick += Adapter_ItemClick;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Closing here pairs with the open in OnCreate; the connection is not used after this
            // activity is destroyed.
            db.Close();
        }


    }
}
