/*
 * Marking-scheme tab: it uses a static address to decide whether to show a local PDF in a WebView
 * viewer or a download panel, and it starts a background solution request when the download button
 * is pressed. Its inputs are static fields filled by newInstance before the fragment is built, so
 * every instance sees the latest values. A "sclick" shared-preferences flag is set true when the
 * view is built and false on the first tap, so repeated taps start no further request until the
 * view is built again. OnResume re-runs the display choice so a file saved in the meantime is
 * shown.
 */
using System;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Olevel_necta_exams {
    public class ReadSolnFrag : Android.Support.V4.App.Fragment {
        WebView webView;
        string folder;
        static string address;
        LinearLayout layout;
        ImageButton download;
        Android.Content.ISharedPreferencesEditor editsharedPref;
        FetchDataDialog dialog;
        bool click;
        Requester requester;
        static string paperColumn;
        Android.Content.ISharedPreferences sharedPref;
        static string subject, paperyear, urlAddress;
        private FrameLayout adslayout;
        private Android.Content.ISharedPreferences offer = Android.App.Application.Context.GetSharedPreferences("offer", Android.Content.FileCreationMode.Private);
        private Android.Content.ISharedPreferencesEditor editoffer;
        private Button unlock;
        private LinearLayout adsunlock;
        private string offerEndTime;

        /// <summary>
        /// Reads and writes the host activity's orientation, so setting it here locks or frees
        /// rotation for the whole screen.
        /// </summary>
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get => Activity.RequestedOrientation; private set => Activity.RequestedOrientation = value; }

        public ReadSolnFrag() {
        }
        /// <summary>
        /// Creates no fragment: it only stores the arguments in static fields that OnCreateView,
        /// OnResume and requestSoln read later.
        /// </summary>
        public static void newInstance(string address_, string subject_, string paperyear_, string urlAddress_, string paperColumn_) {
            address = address_;
            urlAddress = urlAddress_;
            subject = subject_;
            paperyear = paperyear_;
            paperColumn = paperColumn_;
        }
        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.ReadSoln, container, false);
            // PDFs are looked up in a folder under the app's internal files directory.
            folder = this.Activity.ApplicationContext.FilesDir.AbsolutePath + "/O-Level Necta Exams";

            sharedPref = Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
            editsharedPref = sharedPref.Edit();
            // Re-arms the download button each time the view is created.
            editsharedPref.PutBoolean("sclick", true);
            editsharedPref.Commit();
            offerEndTime = offer.GetString("offerEndTime", string.Empty);
           
            layout = (LinearLayout)view.FindViewById(Resource.Id.downlayout);
            webView = (WebView)view.FindViewById(Resource.Id.pdfview);
            // The viewer is a JavaScript page loaded from the app assets. File access from file
            // URLs lets it read the local PDF, while universal access stays off.
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.AllowUniversalAccessFromFileURLs = false;
            webView.Settings.AllowFileAccessFromFileURLs = true;
            download = (ImageButton)view.FindViewById(Resource.Id.Download);
            download.Click += Download_Click;
           
            // An empty address, or one containing "papers", shows the download panel and locks
            // portrait. An address naming an existing file in folder opens it in the asset viewer
            // with rotation freed. Any other address shows the panel and leaves orientation as it
            // was.
            if(address == "") {
                webView.Visibility=ViewStates.Gone;
                layout.Visibility = ViewStates.Visible;
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else if(address.Contains("papers")) {
                webView.Visibility = ViewStates.Gone;
                layout.Visibility = ViewStates.Visible;
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else if(System.IO.File.Exists(folder + "/" + address)) {
                layout.Visibility = ViewStates.Gone;
                webView.Visibility = ViewStates.Visible;
                webView.LoadUrl("file:///android_asset/web/viewer.html?file=file:///" + folder + "/" + address);
                webView.SetWebViewClient(new webViewClient(0, this.Activity));
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
            }
            else {
                layout.Visibility = ViewStates.Visible;
                webView.Visibility = ViewStates.Gone;
            }

            return view;
        }

        /// <summary>
        /// Acts only while the flag is true. It clears the flag first, then shows the "fetch10"
        /// progress dialog and starts requestSoln on a new thread so the request stays off the UI
        /// thread.
        /// </summary>
        private void Download_Click(object sender, EventArgs e) {
            sharedPref = Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
            click = sharedPref.GetBoolean("sclick", true);
            
            if (click) {
                sharedPref = Android.App.Application.Context.GetSharedPreferences("sclick", FileCreationMode.Private);
                editsharedPref = sharedPref.Edit();
                editsharedPref.PutBoolean("sclick", false);
                editsharedPref.Commit(); 
                var transactionFrag = this.FragmentManager.BeginTransaction();
                dialog = new FetchDataDialog();
                dialog.Show(transactionFrag, "fetch10");
                System.Threading.Thread thread1 = new System.Threading.Thread(requestSoln);
                thread1.Start();
            }
        }

        /// <summary>
        /// Maps a paper column name to its solution column, e.g. "paper2rAddress" gives
        /// "soln2rAddress"; any unmatched value, including null, is returned unchanged.
        /// </summary>
        private string paperColumns() {
            if (paperColumn== "paperAddress") {
                return "solnAddress";
            } else if (paperColumn == "paper2rAddress") {
                return "soln2rAddress";
            } else if (paperColumn == "paper2aAddress") { 
                return "soln2aAddress";
            }
            return paperColumn;
        } 
        /// <summary>
        /// Runs at background priority on the worker thread started by Download_Click. It passes
        /// the dialog, webView and download panel along with the click flag read at tap time.
        /// </summary>
        private void requestSoln() {
            Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
            requester = new Requester(this.Activity);
            requester.requestOneSolution(subject,paperyear,urlAddress,paperColumns(),dialog,webView,layout,click);
        }
        /// <summary>
        /// Rechecks on each resume in the same order as OnCreateView. The existence check is
        /// repeated so that a file written while the fragment was away now replaces the download
        /// panel.
        /// </summary>
        public override void OnResume() {
            base.OnResume();
            if (address == "") {
                webView.Visibility = ViewStates.Gone;
                layout.Visibility = ViewStates.Visible;
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            } else if (address.Contains("papers")) {
                webView.Visibility = ViewStates.Gone;
                layout.Visibility = ViewStates.Visible;
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            } else if (webView != null) {
                if (System.IO.File.Exists(folder + "/" + address)) {
                    webView.Visibility = ViewStates.Visible;
                    layout.Visibility = ViewStates.Gone;
                    webView.LoadUrl("file:///android_asset/web/viewer.html?file=file:///" + folder + "/" + address);
                    webView.SetWebViewClient(new webViewClient(0, this.Activity));
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
                } else {
                    webView.Visibility = ViewStates.Gone;
                    layout.Visibility = ViewStates.Visible;
                }
            }
        }
    }
}
