using System;
using System.Windows;

namespace Torvalio.XBOX.Common.Helpers
{
    public class DispatcherHelper
    {
        /// <summary>
        /// Begin invokes an action to the dispatcher thread.
        /// </summary>
        /// <param name="actionToInvoke">The action to invoke.</param>
        public static void BeginInvoke(Action actionToInvoke)
        {
            // Before BeginInvoking, if the dispatcher already has the correct thread access, there is no need to
            // BeginInvoke. BeginInvoking allows the UI to keep responding, so you can still do emergency gestures
            // in this scenario. Override applications, such as dismissing dashboard or invoke recenter, can take upto 1 second to 
            // execute, which is too long to just allow the dispatcher to update the UI.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                // Runs synchronously when already on the UI thread, so the action may finish
                // before this method returns.
                actionToInvoke();
            }
            else
            {
                // If you don't have the access, BeginInvoke.
                Deployment.Current.Dispatcher.BeginInvoke(actionToInvoke);
            }
        }

        /// <summary>
        /// Begin invokes an action to the dispatcher thread.
        /// </summary>
        /// <param name="actionToInvoke">The action to invoke.</param>
        /// <param name="args">Args for that action.</param>
        public static void BeginInvoke(Delegate actionToInvoke, object[] args)
        {
            // Before BeginInvoking, if the dispatcher already has the correct thread access, there is no need to
            // BeginInvoke. BeginInvoking allows the UI to keep responding, so you can still do emergency gestures
            // in this scenario. Override applications, such as dismissing dashboard or invoke recenter, can take upto 1 second to 
            // execute, which is too long to just allow the dispatcher to update the UI.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                // Here exceptions come wrapped by DynamicInvoke, but when queued they are raised
                // on the dispatcher.
                actionToInvoke.DynamicInvoke(args);
            }
            else
            {
                // If you don't have the access, BeginInvoke.
                Deployment.Current.Dispatcher.BeginInvoke(actionToInvoke, args);
            }
        }

        /// <summary>
        /// Begin invokes an action to the dispatcher thread. This method will never attempt to invoke immediately. 
        /// </summary>
        /// <param name="actionToInvoke">The action to invoke.</param>
        public static void BeginInvokeAtEndOfUiQueue(Action actionToInvoke)
        {
            // Always queues, even on the UI thread, so the action runs after the work already
            // pending.
            Deployment.Current.Dispatcher.BeginInvoke(actionToInvoke);
        }

        /// <summary>
        /// Begin invokes an action to the dispatcher thread. This method will never attempt to invoke immediately.
        /// </summary>
        /// <param name="actionToInvoke">The action to invoke.</param>
        /// <param name="args">Args for that action.</param>
        public static void BeginInvokeAtEndOfUiQueue(Delegate actionToInvoke, object[] args)
        {
            Deployment.Current.Dispatcher.BeginInvoke(actionToInvoke, args);
        }
    }
}
