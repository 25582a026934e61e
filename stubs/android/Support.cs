// Stand-in for the Android Support libraries (v4, v7 and Design) that the app uses.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; private set; }
        public Android.Views.View View { get; private set; }
        public FragmentManager FragmentManager => new FragmentManager(Activity);
        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        internal void Attach(Activity activity, ViewGroup container)
        {
            Activity = activity;
            // Runs the three callbacks in a row at once, always with a null bundle, where the real
            // fragment manager drives them through its lifecycle and hands back any saved state.
            OnCreate(null);
            View = OnCreateView(LayoutInflater, container, null);
            OnActivityCreated(null);
            activity.Fragments.Add(this);
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public int Show(FragmentTransaction transaction, string tag)
        {
            Dialog = new Dialog(this);
            Attach(transaction.Activity, null);
            OnResume();
            transaction.Activity.Dialogs.Add(this);
            // Always returns 0 and ignores the tag, whereas the real Show returns the commit's
            // identifier, which is negative unless the transaction was added to the back stack.
            return 0;
        }

        public override void OnActivityCreated(Bundle savedInstanceState) => Dialog.Window.HasContent = true;

        public void Dismiss()
        {
            Activity.Dialogs.Remove(this);
            Activity.Fragments.Remove(this);
        }

        public void DismissAllowingStateLoss() => Dismiss();

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }
    }

    public class FragmentManager
    {
        internal FragmentManager(Activity activity)
        {
            Activity = activity;
        }

        internal Activity Activity { get; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(Activity);
    }

    public class FragmentTransaction
    {
        internal FragmentTransaction(Activity activity)
        {
            Activity = activity;
        }

        internal Activity Activity { get; }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm)
        {
        }

        public abstract Fragment GetItem(int position);
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
    }

    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    /// <summary>
    /// Creates every page's fragment view when the adapter is set; only the current page is on screen.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;

        public ViewPager(Context context) : base(context)
        {
        }

        internal int CurrentItem { get; set; }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                RemoveAllViews();
                for (int i = 0; i < value.Count; i++)
                {
                    var fragment = ((Android.Support.V4.App.FragmentPagerAdapter)value).GetItem(i);
                    fragment.Attach((Activity)Context, this);
                    AddView(fragment.View);
                }
            }
        }

        internal override IEnumerable<Android.Views.View> Shown => Children.Skip(CurrentItem).Take(1);
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context)
        {
        }

        internal bool IsOpen { get; private set; }

        /// <summary>
        /// Ignores gravity, so any call opens the one drawer state, whereas DrawerLayout opens only
        /// the drawer at that edge.
        /// </summary>
        public void OpenDrawer(int gravity) => IsOpen = true;

        public void CloseDrawer(int gravity) => IsOpen = false;

        internal override IEnumerable<Android.Views.View> Shown => base.Shown.Where(c => IsOpen || !(c is Android.Support.Design.Widget.NavigationView));

        internal override string Describe() => IsOpen ? "(drawer open)" : "";
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat
    {
    }
}

namespace Android.Support.V7.App
{
    public class ActionBar
    {
        readonly Android.Support.V7.Widget.Toolbar toolbar;

        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            this.toolbar = toolbar;
        }

        internal bool HomeAsUp => toolbar.Up;

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => toolbar.Up = showHomeAsUp;

        /// <summary>
        /// Ignored in this stub.
        /// </summary>
        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetHomeAsUpIndicator(int resId) => toolbar.UpIndicator = resId;
    }

    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; private set; }
        public Android.Support.V4.App.FragmentManager SupportFragmentManager => new Android.Support.V4.App.FragmentManager(this);

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public string Title { get; set; }
        internal bool Up { get; set; }
        internal int UpIndicator { get; set; }

        internal override string Describe() => ("\"" + Title + "\"" + (Up ? " Up" + (UpIndicator != 0 ? " " + ResourceTable.Reference(UpIndicator) : "") : "")).Trim();
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// Binds every item through the adapter as soon as the adapter is set.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context)
        {
        }

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }

        public void SetAdapter(Adapter adapter)
        {
            RemoveAllViews();
            for (int position = 0; position < adapter.ItemCount; position++)
            {
                var holder = adapter.OnCreateViewHolder(this, 0);
                holder.AdapterPosition = position;
                adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
            }
        }

        /// <summary>
        /// The layout manager is dropped, and items are added in adapter order whatever manager is
        /// given.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        public int ItemDecorationCount { get; private set; }

        /// <summary>
        /// Only counts decorations, and nothing is drawn.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => ItemDecorationCount++;
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }

        /// <summary>
        /// The saved state holds nothing, and the restore below ignores its argument, so scroll
        /// position is not kept as it is on Android.
        /// </summary>
        public IParcelable OnSaveInstanceState() => new SavedState();

        public void OnRestoreInstanceState(IParcelable state)
        {
        }

        class SavedState : IParcelable
        {
        }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1;

        public DividerItemDecoration(Context context, int orientation)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : FrameLayout
    {
        IOnNavigationItemSelectedListener listener;

        public NavigationView(Context context) : base(context)
        {
        }

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => this.listener = listener;

        internal void InflateMenu(int resId)
        {
            var menu = new Menu();
            new MenuInflater().Inflate(resId, menu);
            foreach (var item in menu.Items)
            {
                var row = new TextView(Context) { Id = item.ItemId, Text = item.Title };
                // The listener's return value is dropped, so no item is marked selected, whereas
                // NavigationView marks the item when the listener returns true.
                row.Click += (sender, e) => listener?.OnNavigationItemSelected(item);
                AddView(row);
            }
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        string title;

        public CollapsingToolbarLayout(Context context) : base(context)
        {
        }

        public void SetTitle(string title) => this.title = title;

        internal override string Describe() => ("\"" + title + "\" " + base.Describe()).Trim();
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
        }
    }

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// One tab a page, titled by the pager adapter; tapping a tab shows its page.
    /// </summary>
    public class TabLayout : ViewGroup
    {
        public TabLayout(Context context) : base(context)
        {
        }

        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager)
        {
            RemoveAllViews();
            for (int i = 0; i < viewPager.Adapter.Count; i++)
            {
                AddView(new Tab(Context, viewPager, i));
            }
        }

        class Tab : TextView
        {
            readonly Android.Support.V4.View.ViewPager pager;
            readonly int page;

            public Tab(Context context, Android.Support.V4.View.ViewPager pager, int page) : base(context)
            {
                this.pager = pager;
                this.page = page;
                Text = pager.Adapter.GetPageTitleFormatted(page)?.ToString();
                Click += (sender, e) => pager.CurrentItem = page;
            }

            internal override string Describe() => base.Describe() + (pager.CurrentItem == page ? " (selected)" : "");
        }
    }

    public class Snackbar
    {
        public const int LengthIndefinite = -2;
        readonly string text;

        Snackbar(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The view and duration are ignored.
        /// </summary>
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(text);

        public void Show() => Device.Current.Notice("snackbar: \"" + text + "\"");
    }
}
