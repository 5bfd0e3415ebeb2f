using System;
using System.Windows.Threading;
using Torvalio.XBOX.Common.Logging;

namespace Torvalio.XBOX.Common.Helpers
{
    public static class DispatcherTimerHelper
    {
        // Call an action "fromSeconds" in the future once.
        public static DispatcherTimer On(TimeSpan fromSeconds, Action action)
        {
            // The interval is the delay before the single call; the timer is stopped inside the
            // handler so it fires only once.
            var t = new DispatcherTimer {Interval = fromSeconds};
            t.Tick += (s, args) =>
                          {
                              // The action runs before Stop, so if it throws, the timer is never
                              // stopped and fires again on the next interval.
                              action();
                              t.Stop();
                          };
            t.Start();

            // The timer is returned so a caller can stop it before it fires and cancel the call.
            return t;
        }

        // Call a delegate with parameters "fromSeconds" in the future once.
        public static void On(TimeSpan fromSeconds, Delegate action, object[] actionArgs)
        {
            var t = new DispatcherTimer {Interval = fromSeconds};
            t.Tick += (s, args) =>
            {
                // Any exception from the delegate is logged and goes no further, so Stop always runs
                // and this overload never ticks twice.
                try
                {
                    action.DynamicInvoke(actionArgs);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
                t.Stop();
            };
            t.Start();
        }

        // Call an action every "fromSeconds" in the future until told to stop.
        public static DispatcherTimer RepeatEvery(TimeSpan fromSeconds, Action action)
        {
            var t = new DispatcherTimer {Interval = fromSeconds};
            // Runs on every tick until the caller stops the returned timer; an exception leaves
            // the timer running.
            t.Tick += (s, args) => action();
            t.Start();

            return t;
        }

        // Call a delegate with parameters "fromSeconds" in the future until told to stop. 
        public static DispatcherTimer RepeatEvery(TimeSpan fromSeconds, Delegate action, object[] actionArgs)
        {
            var t = new DispatcherTimer { Interval = fromSeconds };
            // DynamicInvoke wraps any exception from the delegate, and the timer keeps ticking
            // until stopped.
            t.Tick += (s, args) => action.DynamicInvoke(actionArgs);
            t.Start();

            return t;
        }
    }
}
