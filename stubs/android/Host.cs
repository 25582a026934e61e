// Stand-in for the phone itself: the host side that launches the app, taps through it and prints its screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Host
{
    interface IShownAd
    {
        string Name { get; }
        void Close();
    }

    /// <summary>
    /// A request the screen cannot answer, such as a tap on a view that is not there.
    /// </summary>
    public class HostException : Exception
    {
        public HostException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Names and files of the app's resources, read through its Resource class and its Resources folder.
    /// </summary>
    static class ResourceTable
    {
        static Type resource;
        static readonly Dictionary<string, string> folders = new Dictionary<string, string>
        {
            ["anim"] = "Animation", ["id"] = "Id", ["string"] = "String", ["drawable"] = "Drawable", ["mipmap"] = "Mipmap",
            ["layout"] = "Layout", ["menu"] = "Menu", ["color"] = "Color", ["style"] = "Style"
        };

        internal static void Use(Assembly app) => resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);

        static IEnumerable<FieldInfo> Fields(string kind) => resource?.GetNestedType(kind)?.GetFields() ?? Enumerable.Empty<FieldInfo>();

        internal static string Name(string kind, int id) => Fields(kind).FirstOrDefault(f => (int)f.GetRawConstantValue() == id)?.Name;

        /// <summary>
        /// The id of a reference such as "@+id/fab" or "@drawable/phys".
        /// </summary>
        internal static int Id(string reference)
        {
            string[] parts = reference.TrimStart('@', '+').Split('/');
            var field = Fields(folders[parts[0]]).FirstOrDefault(f => f.Name == parts[1]) ?? throw new HostException("no resource " + reference);
            return (int)field.GetRawConstantValue();
        }

        internal static string Reference(int id)
        {
            foreach (var folder in folders)
            {
                string name = Name(folder.Value, id);
                if (name != null)
                {
                    return "@" + folder.Key + "/" + name;
                }
            }
            return id.ToString();
        }

        internal static string IdName(int id) => id == Android.Resource.Id.Home ? "home" : Name("Id", id) ?? id.ToString();

        internal static XDocument Xml(string folder, string kind, int id)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", folder, Name(kind, id) + ".xml");
            if (!File.Exists(path))
            {
                // Android throws Resources.NotFoundException with a message like this; this stub
                // throws its base type AndroidRuntimeException, so a handler for
                // AndroidRuntimeException catches either one.
                throw new Android.Util.AndroidRuntimeException("Resource ID #0x" + id.ToString("x") + " not found");
            }
            return XDocument.Load(path);
        }

        internal static string Manifest(string attribute) => (string)XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attributes().First(a => a.Name.LocalName == attribute);

        internal static string String(int id)
        {
            string name = Name("String", id);
            var strings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "strings.xml"));
            return strings.Root.Elements("string").FirstOrDefault(s => (string)s.Attribute("name") == name)?.Value
                ?? throw new Android.Util.AndroidRuntimeException("String resource ID #0x" + id.ToString("x") + " not found");
        }
    }

    /// <summary>
    /// The device: its main looper, its activities, its network switch, its data folder and its screen.
    /// </summary>
    public class Device : IDisposable
    {
        public static Device Current { get; private set; }

        readonly Looper looper;
        readonly List<Activity> stack = new List<Activity>();
        readonly Dictionary<string, ISharedPreferences> preferences = new Dictionary<string, ISharedPreferences>();
        readonly List<string> notices = new List<string>();
        int noticesShown;

        /// <summary>
        /// Sets HOME to the data folder, as the app's personal folder is HOME/Documents.
        /// </summary>
        public Device(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(Path.Combine(DataFolder, "Documents"));
            System.Environment.SetEnvironmentVariable("HOME", DataFolder);
            looper = new Looper { OnCrash = e => Notice("crash: " + e) };
            Looper.MainLooper = looper;
            Current = this;
            Android.App.Application.Context = new Application();
        }

        public string DataFolder { get; }
        public bool NetworkOn { get; set; } = true;
        public bool AdsFill { get; set; } = true;
        public bool Ended { get; private set; }
        internal IShownAd Ad { get; set; }

        /// <summary>
        /// Toasts, snackbars, crashes and what was started outside the app, in order.
        /// </summary>
        public IReadOnlyList<string> Notices
        {
            get
            {
                lock (notices)
                {
                    return notices.ToList();
                }
            }
        }

        public Activity Top => stack.LastOrDefault();

        internal void Notice(string text)
        {
            lock (notices)
            {
                notices.Add(text);
            }
        }

        public ISharedPreferences Preferences(string name)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var shared))
                {
                    preferences[name] = shared = new SharedPreferences();
                }
                return shared;
            }
        }

        public void Launch(Assembly app)
        {
            ResourceTable.Use(app);
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Intent(Android.App.Application.Context, launcher));
            RunUntilIdle();
        }

        /// <summary>
        /// An activity of the app starts on the looper; any other intent goes outside the app, where no store app is installed.
        /// </summary>
        internal void StartActivity(Intent intent)
        {
            if (intent.Component != null)
            {
                looper.Post(() => Create(intent));
                return;
            }
            if (intent.Data?.Scheme == "market")
            {
                // A market link always fails here as if no store app were installed, and any other
                // intent without a component is only noted, while Android opens whatever app
                // handles it or throws ActivityNotFoundException when none does.
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            }
            Notice("started outside the app: " + intent);
        }

        void Create(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component, true);
            activity.Intent = intent;
            var below = Top;
            stack.Add(activity);
            activity.Create();
            // The activity below is saved only after the new one has been created and resumed, and
            // it gets no pause or stop call, unlike Android, which pauses it before the new
            // activity is created.
            below?.SaveState();
        }

        internal void Finish(Activity activity) => looper.Post(() =>
        {
            bool wasTop = Top == activity;
            if (stack.Remove(activity))
            {
                activity.Destroy();
                // When the last activity finishes, the app counts as ended and later requests are
                // refused, where Android would show the home screen.
                Ended = stack.Count == 0;
                if (wasTop && !Ended)
                {
                    // Only OnResume runs on the activity that comes back to the top, where Android
                    // calls OnRestart and OnStart first.
                    Top.Resume();
                }
            }
        });

        /// <summary>
        /// Runs a host request on the looper and waits for it; a fault inside the app is a crash, not the caller's error.
        /// </summary>
        T Run<T>(Func<T> request)
        {
            if (looper.IsCurrent)
            {
                return request();
            }
            T result = default;
            Exception error = null;
            using var done = new ManualResetEventSlim();
            looper.Post(() =>
            {
                try
                {
                    result = request();
                }
                catch (HostException e)
                {
                    error = e;
                }
                catch (Exception e)
                {
                    // An exception thrown by the app is noted as a crash and the app keeps
                    // running, while on Android an uncaught exception on the main thread ends the
                    // process.
                    Notice("crash: " + e);
                }
                done.Set();
            });
            if (!done.Wait(TimeSpan.FromSeconds(30)))
            {
                throw new HostException("the main thread did not answer");
            }
            if (error != null)
            {
                throw error;
            }
            return result;
        }

        void Act(Action request) => Run(() =>
        {
            if (Ended)
            {
                throw new HostException("the app has ended");
            }
            if (Ad != null)
            {
                throw new HostException("an ad covers the screen: press back to close it");
            }
            request();
            return true;
        });

        Android.Support.V4.Widget.DrawerLayout OpenDrawer => Walk(Top?.ContentView).OfType<Android.Support.V4.Widget.DrawerLayout>().FirstOrDefault(d => d.IsOpen);

        /// <summary>
        /// Where a tap lands: the open dialog, else the open drawer, else the screen.
        /// </summary>
        View Surface
        {
            get
            {
                var dialog = Top?.Dialogs.LastOrDefault();
                if (dialog != null)
                {
                    return dialog.View;
                }
                return OpenDrawer?.Shown.OfType<Android.Support.Design.Widget.NavigationView>().FirstOrDefault() ?? Top?.ContentView;
            }
        }

        static IEnumerable<View> Walk(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            foreach (var child in view.Shown.SelectMany(Walk))
            {
                yield return child;
            }
        }

        static string TextOf(View view) => (view as Android.Widget.TextView)?.Text ?? "";

        View Find(string target)
        {
            var views = Walk(Surface).ToList();
            return views.FirstOrDefault(v => v.Id != 0 && ResourceTable.IdName(v.Id) == target)
                ?? views.FirstOrDefault(v => TextOf(v) == target)
                ?? views.FirstOrDefault(v => TextOf(v).Contains(target, StringComparison.OrdinalIgnoreCase))
                ?? throw new HostException("nothing on the screen is called '" + target + "'");
        }

        /// <summary>
        /// Taps a view by its id name or its text; the tap goes to the nearest view that takes it.
        /// </summary>
        public void Tap(string target) => Act(() =>
        {
            for (var view = Find(target); view != null; view = view.Parent)
            {
                if (view.PerformClick())
                {
                    return;
                }
            }
            throw new HostException("'" + target + "' does not take a tap");
        });

        public void PickMenu(string id) => Act(() =>
        {
            var item = Top.OptionsMenu?.Items.FirstOrDefault(i => ResourceTable.IdName(i.ItemId) == id) ?? throw new HostException("the menu has no item '" + id + "'");
            Top.OnOptionsItemSelected(item);
        });

        public void Up() => Act(() =>
        {
            if ((Top as Android.Support.V7.App.AppCompatActivity)?.SupportActionBar?.HomeAsUp != true)
            {
                throw new HostException("this screen has no Up button");
            }
            Top.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, "Up"));
        });

        public void Back() => Run(() =>
        {
            if (Ended)
            {
                throw new HostException("the app has ended");
            }
            var dialog = Top.Dialogs.LastOrDefault();
            if (Ad != null)
            {
                var ad = Ad;
                Ad = null;
                ad.Close();
            }
            else if (dialog != null)
            {
                if (dialog.Dialog.Cancelable)
                {
                    dialog.OnCancel(dialog.Dialog);
                    dialog.Dismiss();
                }
            }
            else if (OpenDrawer != null)
            {
                OpenDrawer.CloseDrawer(0);
            }
            else
            {
                Top.OnBackPressed();
            }
            return true;
        });

        public void RunUntilIdle(int milliseconds = 10000) => RunUntil(() => true, milliseconds);

        /// <summary>
        /// Lets the app run until the looper is idle and the condition holds, or the time is up; says whether it held.
        /// </summary>
        public bool RunUntil(Func<bool> condition, int milliseconds = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            do
            {
                if (looper.IsIdle && Run(condition))
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            while (DateTime.UtcNow < end);
            return false;
        }

        /// <summary>
        /// Waits until the screen has stopped changing and no dialog that only the app can close is open.
        /// </summary>
        public void Settle(int milliseconds = 15000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            string last = null;
            while (DateTime.UtcNow < end)
            {
                RunUntilIdle(milliseconds);
                string now = Run(() => Draw() + notices.Count);
                if (now == last && Run(() => Top?.Dialogs.LastOrDefault()?.Dialog.Cancelable != false))
                {
                    return;
                }
                last = now;
                Thread.Sleep(400);
            }
        }

        public T Find<T>(string id) where T : View => Run(() => Walk(Top?.ContentView).OfType<T>().FirstOrDefault(v => ResourceTable.IdName(v.Id) == id));

        string Draw()
        {
            var text = new StringBuilder();
            if (Ended)
            {
                return "(the app has ended)\n";
            }
            var top = Top;
            if (top == null)
            {
                return "(nothing on the screen)\n";
            }
            string label = top.GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
            text.AppendLine("== " + top.GetType().Name + (label != null ? " (" + label + ")" : "") + " ==");
            Draw(top.ContentView, "", text);
            foreach (var dialog in top.Dialogs)
            {
                text.AppendLine("-- dialog " + dialog.GetType().Name + " --");
                Draw(dialog.View, "", text);
            }
            if (Ad != null)
            {
                text.AppendLine("-- ad on the screen: " + Ad.Name + " --");
            }
            return text.ToString();
        }

        static string Line(View view)
        {
            string described = view.Describe();
            if (view.Id == 0 && described == "")
            {
                return null;
            }
            return (view.GetType().Name + " " + (view.Id != 0 ? ResourceTable.IdName(view.Id) + " " : "") + described).Trim();
        }

        static void Draw(View view, string indent, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            if (view.Parent is Android.Support.V7.Widget.RecyclerView)
            {
                text.AppendLine(indent + "- " + string.Join(" | ", Walk(view).Select(Line).Where(l => l != null)));
                return;
            }
            string line = Line(view);
            if (line != null)
            {
                text.AppendLine(indent + line);
                indent += "  ";
            }
            foreach (var child in view.Shown)
            {
                Draw(child, indent, text);
            }
        }

        /// <summary>
        /// The screen as text, then what the app said or started since the last time the screen was printed.
        /// </summary>
        public string Screen() => Run(() =>
        {
            var text = new StringBuilder(Draw());
            lock (notices)
            {
                foreach (var notice in notices.Skip(noticesShown))
                {
                    text.AppendLine(notice);
                }
                noticesShown = notices.Count;
            }
            return text.ToString();
        });

        public void Dispose()
        {
            looper.Quit();
        }
    }
}
