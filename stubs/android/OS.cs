// Stand-in for Android.OS: the main looper is one thread that runs posted work in order.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public class Looper
    {
        public static Looper MainLooper { get; internal set; }

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int pending;
        internal Action<Exception> OnCrash;

        internal Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var work in queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    OnCrash?.Invoke(e);
                }
                Interlocked.Decrement(ref pending);
            }
        }

        internal bool IsCurrent => Thread.CurrentThread == thread;
        internal bool IsIdle => Volatile.Read(ref pending) == 0;

        internal void Post(Action work)
        {
            Interlocked.Increment(ref pending);
            try
            {
                queue.Add(work);
            }
            catch (InvalidOperationException)
            {
                // A looper that has quit drops the work, as Android's does.
                Interlocked.Decrement(ref pending);
            }
        }

        internal void Quit()
        {
            queue.CompleteAdding();
        }

        class LooperContext : SynchronizationContext
        {
            readonly Looper looper;

            public LooperContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
        }
    }

    public class Handler
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Post(action);
            // Returns true even when the looper has quit and dropped the work, whereas Android's
            // Handler.post returns false then.
            return true;
        }
    }

    public interface IParcelable
    {
    }

    public class Bundle
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;

        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutIntArray(string key, int[] value) => values[key] = value;
        public void PutStringArray(string key, string[] value) => values[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public int GetInt(string key) => Get(key, 0);
        public int[] GetIntArray(string key) => Get<int[]>(key, null);
        public string[] GetStringArray(string key) => Get<string[]>(key, null);
    }

    public enum ThreadPriority
    {
        Default = 0,
        Background = 10
    }

    public static class Process
    {
        /// <summary>
        /// Does nothing here, whereas Android sets the calling thread's priority.
        /// </summary>
        public static void SetThreadPriority(ThreadPriority priority)
        {
        }
    }

    public static class Environment
    {
        /// <summary>
        /// A fixed folder named sdcard under HOME, or under the current folder when HOME is unset,
        /// rather than the device's shared storage.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("HOME") ?? ".", "sdcard"));
    }
}

namespace Android.OS.Storage
{
    public class StorageManager
    {
    }
}
