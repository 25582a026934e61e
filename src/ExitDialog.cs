/*
 * Shows an exit confirmation dialog built from the exit layout, with a toolbar titled EXIT and yes
 * and no buttons. Both buttons dismiss the dialog. Only yes raises exitEvent with an ExitEvents
 * carrying "yes", so the subscriber decides what exiting does. newInstance stores the application
 * context in a static field that every instance shares.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Support.V7.Widget;

namespace Olevel_necta_exams
{
    public class ExitDialog : Android.Support.V4.App.DialogFragment
    {
        Button no;
        Button yes;
        private static Context context;

        public static void newInstance(Context context_) {
            context = context_.ApplicationContext;

        }

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.exit, container, false);

            Android.Support.V7.Widget.Toolbar toolbar = (Android.Support.V7.Widget.Toolbar) view.FindViewById(Resource.Id.toolbar) ;
            toolbar.Title = "EXIT";

            yes = (Button) view.FindViewById(Resource.Id.yes);
            no = (Button) view.FindViewById(Resource.Id.no);

            no.Click += No_Click;
            yes.Click += Yes_Click;

            return view;
        }

        /// <summary>
        /// If nothing has subscribed by the time yes is clicked, the ?. call raises nothing.
        /// </summary>
        public event System.EventHandler<ExitEvents> exitEvent;

        private void Yes_Click(object sender, System.EventArgs e)
        {
            // The dialog is dismissed before the event is raised, so handlers run after it has
            // closed.
            this.Dialog.Dismiss();
            exitEvent?.Invoke(this,new ExitEvents("yes"));
        }

        private void No_Click(object sender, System.EventArgs e)
        {
            this.Dialog.Dismiss();
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // RequestFeature has to come before the dialog's content is set, which is why it runs
            // before the base call.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            base.OnActivityCreated(savedInstanceState);
        }
    }

    /// <summary>
    /// Event data for exitEvent; code records which button was chosen.
    /// </summary>
    public class ExitEvents : System.EventArgs {
        public string code;

        public ExitEvents(string code) {
            this.code = code;
        }
    }
}
