// Stand-in for Android.Content, Android.Net and Android.App's application context.
using System;
using System.Collections.Generic;
using Android.Host;
using Android.OS;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    public class Context
    {
        public const string ConnectivityService = "connectivity";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public Java.IO.File FilesDir => new Java.IO.File(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

        /// <summary>
        /// The name picks a store the device keeps in memory, and the mode is ignored; nothing is
        /// written to disk, unlike Android, which keeps shared preferences in a file across runs.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Device.Current.Preferences(name);

        /// <summary>
        /// Only the connectivity service exists here; any other name gives null, where Android
        /// returns the matching system service.
        /// </summary>
        public object GetSystemService(string name) => name == ConnectivityService ? new Android.Net.ConnectivityManager() : null;

        public string GetString(int resId) => ResourceTable.String(resId);

        public string PackageName => ResourceTable.Manifest("package");

        public Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager();

        public virtual void StartActivity(Intent intent) => Device.Current.StartActivity(intent);
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public interface IDialogInterface
    {
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        bool Commit();
    }

    class SharedPreferences : ISharedPreferences
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                return values.TryGetValue(key, out var value) ? (T)value : defValue;
            }
        }

        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            ISharedPreferencesEditor Put(string key, object value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            /// <summary>
            /// Copies the changes into memory and always reports true, while Android's Commit
            /// writes them to storage and returns false if that fails.
            /// </summary>
            public bool Commit()
            {
                lock (owner.values)
                {
                    foreach (var change in changes)
                    {
                        owner.values[change.Key] = change.Value;
                    }
                }
                return true;
            }
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public Type Component { get; }
        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        Intent Put(string name, object value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);
        public Intent PutExtra(string name, Intent value) => Put(name, value);

        T Get<T>(string name, T defaultValue) => extras.TryGetValue(name, out var value) && value is T t ? t : defaultValue;

        public string GetStringExtra(string name) => Get<string>(name, null);
        public int GetIntExtra(string name, int defaultValue) => Get(name, defaultValue);
        public Bundle GetBundleExtra(string name) => Get<Bundle>(name, null);

        /// <summary>
        /// One line for the screen: the action, then the data, the type and the extras.
        /// </summary>
        public override string ToString()
        {
            var parts = new List<string> { Action?.Substring(Action.LastIndexOf('.') + 1) ?? Component?.Name };
            if (Data != null)
            {
                parts.Add(Data.ToString());
            }
            if (Type != null)
            {
                parts.Add(Type);
            }
            foreach (var extra in extras)
            {
                string value = extra.Value is string[] list ? string.Join(",", list) : extra.Value is Intent inner ? "(" + inner + ")" : Convert.ToString(extra.Value);
                parts.Add(extra.Key.Substring(extra.Key.LastIndexOf('.') + 1) + "=" + value.Replace("\n", "\\n"));
            }
            return string.Join(" ", parts);
        }
    }
}

namespace Android.Content.PM
{
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageInfo
    {
        public string VersionName { get; internal set; }
    }

    /// <summary>
    /// Knows this one app, from its AndroidManifest.xml.
    /// </summary>
    public class PackageManager
    {
        /// <summary>
        /// The package name and flags are ignored and the version comes from the manifest, so an
        /// unknown package gives this app's info instead of Android's NameNotFoundException.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { VersionName = ResourceTable.Manifest("versionName") };
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;

        public override string ToString() => text;
    }

    public class NetworkInfo
    {
        public enum State
        {
            Connected,
            Disconnected
        }

        readonly State state;

        internal NetworkInfo(State state)
        {
            this.state = state;
        }

        public State GetState() => state;
    }

    /// <summary>
    /// One network, connected while the device's network is on.
    /// </summary>
    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Device.Current.NetworkOn ? new NetworkInfo(NetworkInfo.State.Connected) : null;

        public NetworkInfo[] GetAllNetworkInfo() => new[] { new NetworkInfo(Device.Current.NetworkOn ? NetworkInfo.State.Connected : NetworkInfo.State.Disconnected) };
    }
}
