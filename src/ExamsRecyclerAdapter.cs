using System;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;

using Android.Content;
using static Android.Support.V7.Widget.RecyclerView;
using Android.Content.Res;
using Android.OS;
using Android.Database;
using Java.Net;
using Android.Support.V4.App;
using Android.Support.V7.App;
using SQLite;
using Android.Preferences;
using DownloadManager = Android.App.DownloadManager;
using System.Net.Http;
using Android.Content.PM;
using Java.Util;
using Java.Lang;
using Java.IO;
using Exception = System.Exception;

using Android.Support.V4.Content;
using Android.Gms.Ads;
using static Android.Provider.Telephony;
using static Android.Database.ContentObserver;
using Console = System.Console;

namespace Olevel_necta_exams
{
    /// <summary>
    /// Clicks report AdapterPosition when the tap happens, not the position captured at bind time,
    /// so rows stay correct after a list change.
    /// </summary>
    public class ExamsRecyclerAdapterViewHolder : ViewHolder
    {
        public TextView TextView { get; set; }
        public ImageView ImageView { get; set; }

        public ExamsRecyclerAdapterViewHolder(View itemView, Action<ExamsRecyclerAdapterClickEventArgs> clickListener,
                            Action<ExamsRecyclerAdapterClickEventArgs> longClickListener) : base(itemView)
        {

            TextView = (TextView)itemView.FindViewById(Resource.Id.detailTextView);
            ImageView = (ImageView)itemView.FindViewById(Resource.Id.imageView);
            itemView.Click += (sender, e) => clickListener(new ExamsRecyclerAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            // Both listeners are called with no null check, so the adapter has to pass a non-null
            // action for each.
            itemView.LongClick += (sender, e) => longClickListener(new ExamsRecyclerAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    public class ExamsRecyclerAdapterClickEventArgs : EventArgs

    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
