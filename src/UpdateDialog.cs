/*
 * Shows an update notice whose text combines a version and a feature message, with two buttons.
 * Each button raises onClick with an UpdateApp carrying "update" or "cancel", and the subscriber
 * decides what to do. The dialog itself does not act or close in these handlers. newInstance only
 * stores the version and message in static fields, so it must be called before the dialog is
 * shown, and the latest call applies to every instance.
 */
using System;
using Android.App;
using Android.Support.V4.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Webkit;

namespace Olevel_necta_exams
{
    public class UpdateDialog : Android.Support.V4.App.DialogFragment
    {
        public event EventHandler<UpdateApp> onClick;

        private Button update;
        private Button cancel;
        private Button nextTime;
        static string version;
        static string message;
        private TextView textView;
        private Android.Support.V7.Widget.Toolbar updateToolbar;

        public UpdateDialog()
        {
        }

        /// <summary>
        /// This is internal and static: it fills shared fields and does not create a dialog. The
        /// caller still constructs and shows the fragment.
        /// </summary>
        internal static void newInstance( string version_, string message_)
        {

            version = version_;
            message = message_;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Passing false inflates the layout without attaching it, because the fragment returns
            // the view and the framework attaches it.
            View view = inflater.Inflate(Resource.Layout.update_, container, false);
            update = (Button)view.FindViewById(Resource.Id.re3star);
            cancel = (Button)view.FindViewById(Resource.Id.cancelt);
            updateToolbar = (Android.Support.V7.Widget.Toolbar)view.FindViewById(Resource.Id.updateToolbar);
            updateToolbar.Title = "NEW UPDATES";
            textView = (TextView)view.FindViewById(Resource.Id.textView2s3);
            // The message is built from the static fields when the view is created. For example,
            // version "2.0" and message "Faster" give "Hi, \nNew Update now available with release
            // version : 2.0\n\nCool features of new updates are\nFaster\n\nUpdate now to enjoy our
            // services\n\n".
            textView.Text = "Hi, \nNew Update now available with release version : " + version + "\n\nCool features of new updates are\n" + message + "\n\nUpdate now to enjoy our services\n\n";
            // The handlers are attached each time the view is created. Each new view gets new
            // button objects, so no button ever holds two subscriptions.
            update.Click += Update_Click;
            cancel.Click += Cancel_Click;

            return view;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // With no subscriber, nothing happens and the dialog stays open. The action string
            // "cancel" is the only thing a listener gets to tell the two buttons apart.
            onClick?.Invoke(this, new UpdateApp("cancel"));
        }

        private void Update_Click(object sender, EventArgs e)
        {
            onClick?.Invoke(this, new UpdateApp("update"));
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
            // The animation style is set after base.OnActivityCreated, once the dialog window has
            // been fully set up.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.RateDialogAnimation;

        }
    }

    /// <summary>
    /// Event data carrying the chosen action. From this dialog it is only ever "cancel" or
    /// "update".
    /// </summary>
    public class UpdateApp : EventArgs
    {
        public string action { get; set; }
        public UpdateApp(string Action)
        {
            action = Action;
        }

    }
}
