/*
 * Feeds a RecyclerView with rows built from the recyclerYear layout, each showing a year label and
 * an icon taken from the same position in two parallel arrays. A click or long click on a row goes
 * from the view holder, through the adapter's private callbacks, out to the public ItemClick or
 * ItemLongClick event. The event carries the row view and its current adapter position.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Olevel_necta_exams
{
    class YearRecyclerAdaptercs : RecyclerView.Adapter
    {
        /// <summary>
        /// Both arrays are indexed by the same row position. ItemCount comes from year alone, so
        /// icons needs at least as many entries as year, or binding the last rows throws.
        /// </summary>
        private string[] year;
        private int[] icons;

        public event EventHandler<YearRecyclerAdaptercsClickEventArgs> ItemClick;
        public event EventHandler<YearRecyclerAdaptercsClickEventArgs> ItemLongClick;

        public YearRecyclerAdaptercs(string[] year,int[] icons)
        {
            this.year = year;
            this.icons = icons;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;

            int id = Resource.Layout.recyclerYear;

            itemView = LayoutInflater.From(parent.Context).Inflate(id, parent, false);

            // Passing the adapter's own methods means every holder reports back through this
            // adapter's events. Subscribers added later still receive clicks from holders created
            // earlier.
            YearRecyclerAdaptercsViewHolder vh = new YearRecyclerAdaptercsViewHolder(itemView, OnClick, OnLongClick);

            return vh;
        }       

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            // Every holder comes from OnCreateViewHolder above, so the as-cast always finds the
            // expected type here.
            var holder = viewHolder as YearRecyclerAdaptercsViewHolder;
            holder.TextView.Text = year[position];
            holder.ImageView.SetImageResource(icons[position]);
        }

        public override int ItemCount
        {
            // An empty year array gives zero rows, so OnBindViewHolder is never called.
            get { return year.Length; }
        }
        /// <summary>
        /// The null-conditional means a click with no subscriber is simply dropped.
        /// </summary>
        void OnClick(YearRecyclerAdaptercsClickEventArgs args) => ItemClick?.Invoke(this, args);
        void OnLongClick(YearRecyclerAdaptercsClickEventArgs args) => ItemLongClick?.Invoke(this, args);
    }

    public class YearRecyclerAdaptercsViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextView { get; set; }
        public ImageView ImageView { get; set; }

        public YearRecyclerAdaptercsViewHolder(View itemView, Action<YearRecyclerAdaptercsClickEventArgs> clickListener,
                            Action<YearRecyclerAdaptercsClickEventArgs> longClickListener) : base(itemView)
        {
            TextView = itemView.FindViewById<TextView>(Resource.Id.yearname);
            ImageView = (ImageView)itemView.FindViewById(Resource.Id.yearIcon);
            // AdapterPosition is read when the click happens, not when the holder is built, so a
            // recycled holder reports the row it currently shows. During layout changes it can be
            // RecyclerView.NoPosition, which is -1.
            itemView.Click += (sender, e) => clickListener(new YearRecyclerAdaptercsClickEventArgs { View = itemView, Position = AdapterPosition });
            itemView.LongClick += (sender, e) => longClickListener(new YearRecyclerAdaptercsClickEventArgs { View = itemView, Position = AdapterPosition });
        }
    }

    public class YearRecyclerAdaptercsClickEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
