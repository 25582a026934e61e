using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.Webkit;
using Newtonsoft.Json;

namespace Olevel_necta_exams
{
    class webViewClient: WebViewClient
    {
        private bool response;
        LinearLayout layout;
        private int position=0;
        private Context context;

        public webViewClient(int position,Context context)
        {
            this.position = position;
            this.context = context;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string request)
        {
            // The base result is discarded. A plain-http address is opened outside the app, and the
            // return value depends only on the URL text.
            base.ShouldOverrideUrlLoading(view, request);
            
                if (request.Contains("http://"))
                {
                    context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(request)));
                    // Returning true tells the WebView not to load the address itself. False lets
                    // it load in place.
                    response = true;
                }
                else
                {
                    response = false;
                }

            return response;
        }

       

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            // This makes the WebView visible as soon as any page starts loading, so a view that
            // begins hidden shows up with the first load.
            view.Visibility = ViewStates.Visible;
        }



    }
}
