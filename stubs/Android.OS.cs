// Stand-in for Xamarin.Android's Android.OS: the UI message loop the app's Handlers post to.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// Holds nothing in this stub, while Android's Bundle stores keyed values.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object { }

    public sealed class Looper : Java.Lang.Object
    {
        [ThreadStatic] static Looper current;
        readonly List<Tuple<long, long, Action, object>> queue = new List<Tuple<long, long, Action, object>>();
        long seq;
        bool quit;
        internal Thread Thread { get; private set; }
        internal Action<System.Exception> OnCrash;

        public static Looper MyLooper() { return current; }

        internal static Looper StartThread(string name)
        {
            var looper = new Looper();
            var started = new ManualResetEventSlim();
            looper.Thread = new Thread(() => { current = looper; started.Set(); looper.Loop(); }) { Name = name, IsBackground = true };
            looper.Thread.Start();
            started.Wait();
            return looper;
        }

        static long Now { get { return Environment.TickCount; } }

        internal bool Enqueue(Action action, long delayMillis, object owner = null)
        {
            lock (queue)
            {
                if (quit) return false;
                var item = Tuple.Create(Now + Math.Max(0, delayMillis), seq++, action, owner);
                int i = queue.FindIndex(q => q.Item1 > item.Item1);
                queue.Insert(i < 0 ? queue.Count : i, item);
                Monitor.PulseAll(queue);
                return true;
            }
        }

        void Loop()
        {
            while (true)
            {
                Action next;
                lock (queue)
                {
                    while (!quit && (queue.Count == 0 || queue[0].Item1 > Now))
                        Monitor.Wait(queue, queue.Count == 0 ? 1000 : (int)Math.Max(1, queue[0].Item1 - Now));
                    if (quit) return;
                    next = queue[0].Item3;
                    queue.RemoveAt(0);
                }
                // An exception from a callback goes to OnCrash and the loop keeps running, whereas
                // on Android it ends the app.
                try { next(); }
                catch (System.Exception e) { OnCrash?.Invoke(e); }
            }
        }

        internal void Remove(object owner)
        {
            lock (queue) queue.RemoveAll(q => q.Item4 == owner);
        }

        /// <summary>Runs the action on this loop and waits for it, passing its exception on.</summary>
        internal void Run(Action action)
        {
            if (Thread.CurrentThread == Thread) { action(); return; }
            System.Exception error = null;
            var done = new ManualResetEventSlim();
            if (!Enqueue(() => { try { action(); } catch (System.Exception e) { error = e; } finally { done.Set(); } }, 0))
                throw new InvalidOperationException("the UI loop has stopped");
            done.Wait();
            if (error != null) throw new InvalidOperationException(error.Message, error);
        }

        internal void Quit()
        {
            lock (queue) { quit = true; queue.Clear(); Monitor.PulseAll(queue); }
            if (Thread.CurrentThread != Thread) Thread.Join(2000);
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler()
        {
            looper = Looper.MyLooper();
            if (looper == null) throw new InvalidOperationException("Can't create handler inside thread that has not called Looper.prepare()");
        }

        public bool Post(Action action) { return looper.Enqueue(action, 0, this); }

        public bool PostDelayed(Action action, long delayMillis) { return looper.Enqueue(action, delayMillis, this); }

        /// <summary>
        /// The token is ignored and every callback this Handler posted is removed, whereas Android
        /// removes only entries whose token matches, or all of them when the token is null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { looper.Remove(this); }
    }
}
