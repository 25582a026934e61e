/*
 * Modal progress dialog shown while a paper is fetched. It inflates the download layout, titles
 * its toolbar and exposes the layout's text view through a static field. It cannot be cancelled by
 * touch or by back, keeps the screen on and locks the host to portrait.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SQLite;
using static Android.Support.V7.Widget.RecyclerView;
using static Java.IO.Console;
using Console = System.Console;
using Android.OS.Storage;
using Android.Database;
using Exception = System.Exception;
using Android.App.Job;
using Android.Support.V4.Content;


namespace Olevel_necta_exams
{
    class FetchDataDialog : Android.Support.V4.App.DialogFragment
    {
        
        Android.Support.V7.Widget.RecyclerView recycler;
        private static Android.Content.Context context;
        /// <summary>
        /// Static, so it points to the text view of the most recently created dialog.
        /// </summary>
        public static TextView progresstext;


        public FetchDataDialog()
        {

        }


        /// <summary>
        /// Writes nothing and skips the base call, so the bundle gets no state from this fragment.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            
        }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = LayoutInflater.Inflate(Resource.Layout.download, container);
            Android.Support.V7.Widget.Toolbar toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "Please wait";
            
            ProgressBar progressb = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            progresstext = (TextView)view.FindViewById(Resource.Id.textView3);
            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {

            // The feature request comes before base.OnActivityCreated, which puts the view into
            // the dialog; Android rejects feature requests once content is set.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
                Dialog.SetCanceledOnTouchOutside(false);
                Dialog.SetCancelable(false);


            Activity.RequestedOrientation = ScreenOrientation.Portrait;
            Dialog.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }
    }
}
