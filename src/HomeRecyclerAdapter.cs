/*
 * Lists subject names with icons from two parallel arrays and raises item click and long-click
 * events. OnCreateViewHolder inflates a row and gives each holder two callbacks that raise
 * ItemClick and ItemLongClick. The holder wires them to its row view once, and each event reads
 * AdapterPosition at tap time, so a recycled holder reports the row it currently shows.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;

namespace Olevel_necta_exams
{
    class HomeRecyclerAdapter : RecyclerView.Adapter
    {
        public event EventHandler<HomeRecyclerAdapterClickEventArgs> ItemClick;
        public event EventHandler<HomeRecyclerAdapterClickEventArgs> ItemLongClick;
        string[] subjects;
        int[] icons;

        /// <summary>
        /// Both arrays are kept by reference. icons needs at least subjects.Length entries, because
        /// binding indexes both with the same position.
        /// </summary>
        public HomeRecyclerAdapter(string[] subjects, int[] icons)
        {
            this.subjects = subjects;
            this.icons = icons;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;
            int layoutID = Resource.Layout.homerecycler;
            itemView = LayoutInflater.From(parent.Context).Inflate(layoutID, parent, false);

            HomeRecyclerAdapterViewHolder vh = new HomeRecyclerAdapterViewHolder(itemView, OnClick, OnLongClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            HomeRecyclerAdapterViewHolder vh = viewHolder as HomeRecyclerAdapterViewHolder;
            vh.TextView.Text = subjects[position];
            // Binding only sets text and image; click wiring stays in the holder constructor, so
            // rebinding adds no extra handlers.
            vh.ImageView.SetImageResource(icons[position]);            
        }

        public override int ItemCount => subjects.Length;

        /// <summary>
        /// With no subscriber, the ?. call means a tap does nothing.
        /// </summary>
        void OnClick(HomeRecyclerAdapterClickEventArgs args) => ItemClick?.Invoke(this, args);
        void OnLongClick(HomeRecyclerAdapterClickEventArgs args) => ItemLongClick?.Invoke(this, args);
    }

    public class HomeRecyclerAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextView { get; set; }

        public ImageView ImageView { get; set; }

        public HomeRecyclerAdapterViewHolder(View itemView, Action<HomeRecyclerAdapterClickEventArgs> clickListener,
                            Action<HomeRecyclerAdapterClickEventArgs> longClickListener) : base(itemView)
        {
            TextView = itemView.FindViewById<TextView>(Resource.Id.playername);
            ImageView = itemView.FindViewById<ImageView>(Resource.Id.ProfilePhoto);

            // AdapterPosition is read when the tap happens, not when the holder is built, so it
            // stays correct after the holder is rebound to another row.
            itemView.Click += (sender, e) => clickListener(new HomeRecyclerAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
            itemView.LongClick += (sender, e) => longClickListener(new HomeRecyclerAdapterClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    public class HomeRecyclerAdapterClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
