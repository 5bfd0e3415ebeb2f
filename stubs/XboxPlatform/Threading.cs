// Stand-in for the Xbox runtime (Silverlight for Xbox): a dispatcher with one UI thread of its own
// that runs queued work in order, and a timer that ticks on that thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;

        public Dispatcher()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "UI thread" };
            thread.Start();
        }

        public bool CheckAccess()
        {
            return Thread.CurrentThread == thread;
        }

        public void BeginInvoke(Action a)
        {
            queue.Add(a);
        }

        public void BeginInvoke(Delegate d, params object[] args)
        {
            queue.Add(() => d.DynamicInvoke(args));
        }

        private void Run()
        {
            foreach (var work in queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    // An exception that reaches the dispatcher is reported, and the UI thread goes on.
                    Console.Error.WriteLine("Unhandled exception on the UI thread: " + ex);
                }
            }
        }
    }

    public class DispatcherTimer
    {
        // Running timers are held here so that nothing collects them while they tick.
        private static readonly HashSet<DispatcherTimer> Running = new HashSet<DispatcherTimer>();
        private Timer timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            lock (Running)
            {
                Running.Add(this);
                Timer current = null;
                current = timer = new Timer(_ => Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    if (timer == current)
                    {
                        Tick?.Invoke(this, EventArgs.Empty);
                    }
                }), null, Interval, Interval);
            }
        }

        public void Stop()
        {
            lock (Running)
            {
                Running.Remove(this);
                timer?.Dispose();
                timer = null;
            }
        }
    }
}
