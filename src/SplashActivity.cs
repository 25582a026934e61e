/*
 * Shows the launcher splash layout and waits two seconds on a background thread. It then opens
 * MainActivity and finishes itself, so Back from MainActivity does not return to the splash.
 */
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.OS;
using System.Threading;
using Olevel_necta_exams;

namespace Olevel_necta_exams
{
    [Activity(Label = "O-Level Necta Exams", MainLauncher = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_splash);

            // The wait runs on its own thread so the UI thread stays free to draw the splash
            // layout while the two seconds pass.
            new Thread(new ThreadStart(LoadMainActivity)).Start();
        }


        void LoadMainActivity()
        {
            Thread.Sleep(2000);
            // A splash that was left or recreated while it waited does not move on.
            if (IsFinishing || IsDestroyed)
            {
                return;
            }
            StartActivity(new Intent(this, typeof(MainActivity)));
            Finish();
        }
    }
}
