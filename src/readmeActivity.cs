/*
 * Shows the readme layout under a toolbar whose up arrow finishes the activity.
 */
using Android.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using SQLite;
using Newtonsoft.Json;
using Android.Support.Design.Widget;
using System;
using ISharedPreferences = Android.Content.ISharedPreferences;
using ISharedPreferencesEditor = Android.Content.ISharedPreferencesEditor;
using External = Android.OS.Environment;
using Context = Android.Content.Context;
using View = Android.Views.View;
using Android.Gms.Ads;
using Android.Support.V4.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Graphics;

namespace Olevel_necta_exams
{
    [Activity(Label = "readmeActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class readmeActivity : AppCompatActivity
    {
        Android.Support.V7.Widget.Toolbar toolbar;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.readme);

            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            // The toolbar from the readme layout becomes the action bar, so the up-arrow settings
            // below apply to it.
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

        }

        /// <summary>
        /// The up arrow arrives as Android.Resource.Id.Home and finishes the activity. Every item,
        /// including that one, still goes to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
