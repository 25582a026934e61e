// Stand-in for Android.App: activities run their lifecycle on the main looper, driven by the device host.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        internal View ContentView;
        internal Menu OptionsMenu;
        internal readonly List<Android.Support.V4.App.Fragment> Fragments = new List<Android.Support.V4.App.Fragment>();
        internal readonly List<Android.Support.V4.App.DialogFragment> Dialogs = new List<Android.Support.V4.App.DialogFragment>();

        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public Application Application => (Application)Android.App.Application.Context;
        public ScreenOrientation RequestedOrientation { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public MenuInflater MenuInflater => new MenuInflater();

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.From(this).Inflate(layoutResID, null);
            Window.HasContent = true;
        }

        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
            IsFinishing = true;
            Device.Current.Finish(this);
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrent)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action);
            }
        }

        internal void Create()
        {
            // OnCreate always gets null here, while Android passes the saved Bundle to an activity
            // it recreates.
            OnCreate(null);
            OptionsMenu = new Menu();
            OnCreateOptionsMenu(OptionsMenu);
            Resume();
        }

        internal void Resume()
        {
            OnResume();
            foreach (var fragment in Fragments.ToArray())
            {
                fragment.OnResume();
            }
        }

        /// <summary>
        /// The Bundle filled here is thrown away, where Android keeps it to hand back when the
        /// activity is recreated.
        /// </summary>
        internal void SaveState() => OnSaveInstanceState(new Bundle());

        internal void Destroy()
        {
            IsDestroyed = true;
            OnDestroy();
        }
    }

    public class Dialog : IDialogInterface
    {
        readonly Android.Support.V4.App.DialogFragment owner;

        internal Dialog(Android.Support.V4.App.DialogFragment owner)
        {
            this.owner = owner;
        }

        public Window Window { get; } = new Window();
        internal bool Cancelable { get; private set; } = true;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void Dismiss() => owner.Dismiss();
    }

    public class AlertDialog : Dialog
    {
        AlertDialog() : base(null)
        {
        }
    }

    public class DownloadManager
    {
    }
}

namespace Android.App.Job
{
    public class JobScheduler
    {
    }
}
