/*
 * A dialog fragment that shows one tip text under a toolbar titled "TIPS-" plus a subject, and
 * raises onCancel when the user cancels it. newInstance only stores the context, tip and subject
 * in static fields. It must therefore run before the dialog is shown, and every TipsDialog shows
 * the values from the most recent call. For example, subject "PHYSICS" gives the toolbar title
 * "TIPS-PHYSICS".
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using Android.Content;
using Android.Graphics;

namespace Olevel_necta_exams
{
    class TipsDialog : Android.Support.V4.App.DialogFragment
    {
        static Context context;
        static string tip;
        static string subject;
        public event EventHandler<onCncelDialog> onCancel;

        public TipsDialog()
        {

        }      

        public static void newInstance(Context context_, string tip_,string subject_)
        {
            // Only the application context is kept in the static field, not the calling activity
            // itself.
            context = context_.ApplicationContext;
            tip = tip_;
            subject = subject_;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated into the container without an explicit attach flag. The view is then filled
            // from the static fields, so it shows whatever newInstance last stored.
            View view = inflater.Inflate(Resource.Layout.dialog_rate, container);
            Android.Support.V7.Widget.Toolbar toolbar = (Android.Support.V7.Widget.Toolbar)view.FindViewById(Resource.Id.dialog_tool_bar);
            toolbar.Title = "TIPS-"+subject;
            TextView tips = (TextView)view.FindViewById(Resource.Id.tips);
            tips.Text = tip;

            return view;

        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // The no-title feature has to be requested before base.OnActivityCreated, because that
            // is where the dialog receives its content view, and features cannot be requested
            // after content is added.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.PauseDialogAnimation;

        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // OnCancel runs when the dialog is cancelled, for example by Back or by touching
            // outside it, and not on a plain dismiss. Subscribers only hear about cancellation.
            onCancel?.Invoke(this, new onCncelDialog());
        }
    }

    public class onCncelDialog: EventArgs{ }
   
}
