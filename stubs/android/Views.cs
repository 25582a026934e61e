// Stand-in for Android.Views: views keep the state the screen shows, and layouts are inflated from the app's XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Host;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup Parent { get; internal set; }
        internal int BackgroundResource { get; private set; }

        public event EventHandler Click;
        public event EventHandler LongClick;

        public void SetBackgroundResource(int resid) => BackgroundResource = resid;

        public bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id) => Find(id);

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>
        /// The children a person can see and tap.
        /// </summary>
        internal virtual IEnumerable<View> Shown => Enumerable.Empty<View>();

        /// <summary>
        /// What the screen says of this view beside its type and id; empty when nothing.
        /// </summary>
        internal virtual string Describe() => BackgroundResource != 0 ? "background " + ResourceTable.Reference(BackgroundResource) : "";
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        internal IReadOnlyList<View> Children => children;

        public void AddView(View child)
        {
            // There is no check for an existing parent: Android throws when the child already has
            // one, while this stub re-points Parent and leaves the child in the old parent's list.
            child.Parent = this;
            children.Add(child);
        }

        /// <summary>
        /// Leaves each removed child's Parent set, whereas Android's removeAllViews clears it.
        /// </summary>
        public void RemoveAllViews() => children.Clear();

        internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        internal override IEnumerable<View> Shown => children.Where(c => c.Visibility == ViewStates.Visible);
    }

    public class LayoutInflater
    {
        static Dictionary<string, Type> viewTypes;
        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view = Create(ResourceTable.Xml("layout", "Layout", resource).Root);
            if (attachToRoot && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View Create(XElement element)
        {
            viewTypes ??= typeof(View).Assembly.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            string name = element.Name.LocalName;
            if (!viewTypes.TryGetValue(name.Substring(name.LastIndexOf('.') + 1), out Type type))
            {
                // An unknown tag becomes a plain View or ViewGroup here, whereas Android's
                // inflater throws an InflateException.
                type = element.HasElements ? typeof(ViewGroup) : typeof(View);
            }
            var view = (View)Activator.CreateInstance(type, context);
            foreach (var attribute in element.Attributes())
            {
                string value = attribute.Value;
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        view.Id = ResourceTable.Id(value);
                        break;
                    case "visibility":
                        view.Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                        break;
                    case "text" when view is Android.Widget.TextView text:
                        text.Text = value.StartsWith("@string/") ? ResourceTable.String(ResourceTable.Id(value)) : value;
                        break;
                    case "src" when view is Android.Widget.ImageView image:
                        image.SetImageResource(ResourceTable.Id(value));
                        break;
                    case "menu" when view is Android.Support.Design.Widget.NavigationView navigation:
                        navigation.InflateMenu(ResourceTable.Id(value));
                        break;
                }
            }
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Create(child));
                }
            }
            return view;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
    }

    class MenuItem : IMenuItem
    {
        public MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }
        public string Title { get; }
    }

    class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in ResourceTable.Xml("menu", "Menu", menuRes).Descendants("item"))
            {
                // An item without an id makes First throw below, whereas Android's inflater gives
                // such an item the id 0.
                string title = item.Attributes().FirstOrDefault(a => a.Name.LocalName == "title")?.Value ?? "";
                ((Menu)menu).Items.Add(new MenuItem(ResourceTable.Id(item.Attributes().First(a => a.Name.LocalName == "id").Value), title));
            }
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Secure = 0x2000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public class WindowManagerLayoutParams
    {
        public int WindowAnimations { get; set; }
    }

    public class Window
    {
        internal bool HasContent;

        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        /// <summary>
        /// Flags are dropped, so nothing here keeps the screen on or marks the window secure.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public bool RequestFeature(WindowFeatures featureId)
        {
            if (HasContent)
            {
                throw new Android.Util.AndroidRuntimeException("requestFeature() must be called before adding content");
            }
            return true;
        }
    }
}
