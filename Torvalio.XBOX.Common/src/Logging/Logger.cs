/*
 * Writes log lines to the debug output. Exception logging recurses through the inner-exception
 * chain, and the VUI methods write only in DEBUG builds and only while Settings.ShowVuiLog is
 * true.
 */
using System;
using System.Diagnostics;

namespace Torvalio.XBOX.Common.Logging
{
    /// <summary>
    /// A simple logger class.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Writes the message, formatted with its args where there are any, to the debug output.
        /// </summary>
        public static void Log(string message, params object[] args)
        {
            // With no args the message is written verbatim, so braces in it are not read as format
            // items; for example, Log("a {0}") prints a {0}.
            Debug.WriteLine(args != null && args.Length > 0 ? string.Format(message, args) : message);
        }
        public static void Log(Exception ex)
        {
            Log("Exception {0} {1}: {2}", ex.GetType().Name, ex.InnerException != null ? "has inner exception" : "with no inner exception", ex.Message);
            // Passed without args, so braces in the stack trace cannot break formatting.
            Log(ex.StackTrace);
            if (ex.InnerException != null)
            {
                // Recursion stops at the innermost exception, printing the chain from outer to
                // inner.
                Log(ex.InnerException);
            }
        }

        /// <summary>
        /// Calls to this method are removed at compile time wherever DEBUG is not defined at the
        /// call site.
        /// </summary>
        [Conditional("DEBUG")]
        public static void LogVui(string format, params object[] args)
        {
            if (Settings.ShowVuiLog)
            {
                Log(format, args);
            }
        }

        [Conditional("DEBUG")]
        public static void LogVuiVerbose(string format, params object[] args)
        {
                if (Settings.ShowVuiLog)
                {
                    Log(format, args);
                }
        }

    }
}
