/*
 * Shows a downloaded exam paper in a WebView through the viewer page bundled in the app's assets.
 * The file name is set by the static newInstance before the view is created, and OnCreateView
 * joins it to the app's files directory plus "/O-Level Necta Exams". If that file exists, the
 * viewer loads it by a file= query; otherwise an indefinite Snackbar is shown.
 */
using Android.Content;
using Android.Graphics;
using Android.Gms.Ads;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Util;
using System;
using System.Linq;
using View = Android.Views.View;

namespace Olevel_necta_exams
{
    public class ReadPaperFrag:Fragment
    {
        public WebView webView;
        string folder;
        /// <summary>
        /// Static, so every instance shares it and the last newInstance call wins. It must be set
        /// before OnCreateView runs.
        /// </summary>
        static string address;
        ISharedPreferences offer;
        string offerEndTime;
        TimeSpan span;
        FetchDataDialog dialog;
        Requester requester;
        public ReadPaperFrag() { }

        public static void newInstance(string address_)
        {
            address = address_;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.viewPaperchild, container, false);
            folder = Activity.ApplicationContext.FilesDir.AbsolutePath+"/O-Level Necta Exams";
            webView = (WebView)view.FindViewById(Resource.Id.readPaperWebView);
            if (System.IO.File.Exists(folder + "/" + address))
            {
                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.AllowUniversalAccessFromFileURLs = true;
                webView.LoadUrl("file:///android_asset/web/viewer.html?file=file:///" + folder + "/" + address);
                webView.SetWebViewClient(new webViewClient(0,Activity));
            }
            else
            {
                Snackbar snackbar = Snackbar.Make(view, "File corrupted,Please delete old version and install new version from playstore", Snackbar.LengthIndefinite);
                snackbar.Show();
            }
            return view;
        }
    }
}
