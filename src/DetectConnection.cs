/*
 * Reports whether the device has a connected network, using the ConnectivityManager taken from the
 * Context given at construction. It first checks for an active network, then scans every network
 * for one whose state is Connected.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;

namespace Olevel_necta_exams
{
    public class DetectConnection
    {
        private Context context;
        /// <summary>
        /// Kept across calls: it is set true when any network is Connected and set false only when
        /// there is no active network.
        /// </summary>
        private bool state;

        public DetectConnection(Context context)
        {
            this.context = context;
        }

        public bool connectionState()
        {
            ConnectivityManager cm =(ConnectivityManager) context.GetSystemService(Context.ConnectivityService);
            if (cm.ActiveNetworkInfo != null) {
                NetworkInfo[] netInfo = cm.GetAllNetworkInfo();
                if (netInfo != null)
                {
                    for (int i = 0; i < netInfo.Length; i++)
                    {
                        // One connected network is enough, and the loop does not stop early.
                        if (netInfo[i].GetState() == NetworkInfo.State.Connected)
                        {
                            state = true;
                        }
                    }
                }
            }
            else {
                state = false;
            }
            return state;
        }
    }
}
