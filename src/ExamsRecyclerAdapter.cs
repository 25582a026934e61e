/*
 * Binds an array of exam labels to a RecyclerView, one row per label. Row taps and long presses
 * become ItemClick and ItemLongClick events carrying the row's adapter position. The view holder
 * forwards its item view's events to callbacks the adapter supplies when it creates the holder.
 */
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
    /// Exam list adapter. Each row shows exams[i] with the one icon given for the year.
    /// </summary>
    class ExamsRecyclerAdapter : RecyclerView.Adapter
    {
        private string[] exams;
        /// <summary>
        /// One drawable id applied to every row.
        /// </summary>
        private int icon;

        public event EventHandler<ExamsRecyclerAdapterClickEventArgs> ItemClick;
        public event EventHandler<ExamsRecyclerAdapterClickEventArgs> ItemLongClick;

        public ExamsRecyclerAdapter(string[] exams, int icon)
        {
            this.exams = exams;
            this.icon = icon;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recyclerExams, parent, false);

            // Passes the adapter's own OnClick and OnLongClick, so holder events reach the public
            // events.
            ExamsRecyclerAdapterViewHolder vh = new ExamsRecyclerAdapterViewHolder(itemView, OnClick, OnLongClick);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = viewHolder as ExamsRecyclerAdapterViewHolder;
            // position runs from 0 to exams.Length minus 1, because ItemCount returns the array
            // length.
            holder.TextView.Text = exams[position];
            holder.ImageView.SetImageResource(icon);
        }

        public override int ItemCount
        {
            get { return exams.Length; }
        }

        /// <summary>
        /// Null-conditional invoke: a tap with no subscriber is dropped.
        /// </summary>
        void OnClick(ExamsRecyclerAdapterClickEventArgs args) => ItemClick?.Invoke(this, args);
        void OnLongClick(ExamsRecyclerAdapterClickEventArgs args) => ItemLongClick?.Invoke(this, args);
    }

    public class ExamsRecyclerAdapterViewHolder : ViewHolder
    {
        public TextView TextView { get; set; }
        public ImageView ImageView { get; set; }

        public ExamsRecyclerAdapterViewHolder(View itemView, Action<ExamsRecyclerAdapterClickEventArgs> clickListener,
                            Action<ExamsRecyclerAdapterClickEventArgs> longClickListener) : base(itemView)
        {

            TextView = (TextView)itemView.FindViewById(Resource.Id.detailTextView);
            ImageView = (ImageView)itemView.FindViewById(Resource.Id.imageView);
            // AdapterPosition is read when the tap happens, not when the holder is made, so a
            // recycled holder reports its current row.
            itemView.Click += (sender, e) => clickListener(new ExamsRecyclerAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            itemView.LongClick += (sender, e) => longClickListener(new ExamsRecyclerAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    /// <summary>
    /// Carries the tapped item view and its adapter position; DetailsActivity maps Position 0, 1
    /// and 2 to address columns.
    /// </summary>
    public class ExamsRecyclerAdapterClickEventArgs : EventArgs

    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
