// Stand-in for Android.Widget, Android.Webkit and the other small Android namespaces the app names.
using System;
using System.IO;
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The context and duration are ignored; on Android the duration sets how long the toast
        /// stays up, while this stub keeps only the text.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// Nothing is drawn: the text goes to Device.Current.Notice, where Android would display
        /// the toast on screen.
        /// </summary>
        public void Show() => Device.Current.Notice("toast: \"" + text + "\"");
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        internal override string Describe() => Text == null ? base.Describe() : ("\"" + Text.Replace("\n", "\\n") + "\" " + base.Describe()).Trim();
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        internal int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;

        internal override string Describe() => ImageResource == 0 ? base.Describe() : (ResourceTable.Reference(ImageResource) + " " + base.Describe()).Trim();
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
        }
    }

    public class WebBackForwardList
    {
    }

    /// <summary>
    /// Draws nothing: it keeps the URL it loaded, and file:///android_asset/ names the app's Assets folder.
    /// </summary>
    public class WebView : View
    {
        const string AssetRoot = "file:///android_asset/";
        WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            // Only the URL is kept and OnPageStarted is posted with a null favicon; Android would
            // fetch and render the page and later call OnPageFinished, which this stub's
            // WebViewClient lacks.
            Android.OS.Looper.MainLooper.Post(() => client?.OnPageStarted(this, url, null));
        }

        internal override string Describe()
        {
            if (Url == null || !Url.StartsWith(AssetRoot))
            {
                return Url ?? "(nothing loaded)";
            }
            string[] parts = Url.Substring(AssetRoot.Length).Split("?file=", 2);
            string page = Path.Combine(AppContext.BaseDirectory, "Assets", parts[0]);
            string file = parts.Length > 1 ? parts[1].Replace("file://", "") : null;
            if (!File.Exists(page) || (file != null && !File.Exists(file)))
            {
                return "page not available: " + Url;
            }
            return "showing file://" + page + (file != null ? "?file=" + parts[1] : "");
        }
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
    }
}

namespace Android.Util
{
    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }
}

namespace Android.Animation
{
    public class ValueAnimator
    {
    }
}

namespace Android.Interpolators
{
    public class BaseInterpolator
    {
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
    }
}

namespace Android.Runtime
{
    public class JNIEnv
    {
    }
}

namespace Android.Preferences
{
    public class PreferenceManager
    {
    }
}

namespace Android.Database
{
    public class ContentObserver
    {
    }
}

namespace Android.Provider
{
    public class Telephony
    {
    }
}

namespace Android
{
    public class Resource
    {
        public class Id
        {
            public const int Home = 16908332;
        }
    }
}
