using System;
using System.Windows.Threading;

using Microsoft.Xna.Framework.GamerServices;

using Torvalio.XBOX.Common.Helpers;
using Torvalio.XBOX.Common.Logging;

namespace Torvalio.XBOX.Common.Helpers
{
    public static class NuiGuideHelper
    {
        /// <summary>
        /// Poll limit: 1200 polls at 500 ms each is about 600 seconds of waiting before the action
        /// is dropped.
        /// </summary>
        public const int BeginInvokeWhenGuideNotVisibleMax = 1200;
        public const int BeginInvokeWhenGuideNotVisibleIntervalInMilliseconds = 500;

        private static DispatcherTimer timerHelper;

        /// <summary>
        /// Invokes NuiGuide.ShowTroubleShooting().
        /// </summary>
        public static void ShowTroubleshooting()
        {
            NuiGuide.ShowTroubleShooting();
        }

        /// <summary>
        /// Check if the NuiGuide is visible.
        /// </summary>
        /// <returns>true if the NuiGuide is visible, false otherwise.</returns>
        public static bool GuideIsVisible()
        {
            return Guide.IsVisible;
        }

        /// <summary>
        /// Invokes a method on the UI thread once the guide is no longer visible.
        /// </summary>
        /// <param name="actionToInvoke">Action to invoke.</param>
        /// <param name="args">Arguments for the action to invoke.</param>
        public static void BeginInvokeWhenGuideNotVisible(Delegate actionToInvoke, object[] args)
        {
            // The first check happens after one interval even if the guide is already hidden, so
            // the action always runs at least 500 ms after this call.
            DispatcherTimerHelper.On(TimeSpan.FromMilliseconds(BeginInvokeWhenGuideNotVisibleIntervalInMilliseconds),
                                     new Action<Delegate, object[], int>(BeginInvokeWhenGuideNotVisible),
                                     new object[] {actionToInvoke, args, 1});
        }

        /// <summary>
        /// Invokes a method on the UI thread once the guide is no longer visible.
        /// </summary>
        /// <param name="actionToInvoke">Action to invoke.</param>
        /// <param name="args">Arguments for the action to invoke.</param>
        /// <param name="callCount">Current call count.</param>
        private static void BeginInvokeWhenGuideNotVisible(Delegate actionToInvoke, object[] args, int callCount)
        {
            // Once past the limit, the action is dropped with only a log line, and the caller is
            // not told.
            if (callCount > BeginInvokeWhenGuideNotVisibleMax)
            {
                Logger.Log("Warning: Action timeout waiting for Guide Visibility to drop.");
                return;
            }
            if (GuideIsVisible())
            {
                // Each retry starts a new one-shot timer with the count raised by one, so only one
                // poll is ever pending.
                DispatcherTimerHelper.On(TimeSpan.FromMilliseconds(BeginInvokeWhenGuideNotVisibleIntervalInMilliseconds),
                                         new Action<Delegate, object[], int>(BeginInvokeWhenGuideNotVisible),
                                         new object[] {actionToInvoke, args, callCount + 1});
            }
            else
            {
                // Stop the timer helper.
                if (timerHelper != null)
                {
                    timerHelper.Stop();
                    timerHelper = null;
                }

                // Queued behind work the UI thread already holds, never run inline, even though
                // the timer tick is already on the UI thread.
                DispatcherHelper.BeginInvokeAtEndOfUiQueue(actionToInvoke, args);
            }
        }
    }
}
