// Stand-in for the Xbox runtime (XNA GamerServices): nothing is drawn. Opening a message box or the
// troubleshooter writes what was opened to standard output and keeps it in Guide.LastOpened.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsVisible { get; set; }

        /// <summary>
        /// What the last message box or troubleshooter opened showed, or null before any opened.
        /// </summary>
        public static string LastOpened { get; private set; }

        internal static void Open(string what)
        {
            LastOpened = what;
            Console.WriteLine(what);
        }
    }

    public static class NuiGuide
    {
        public static void ShowTroubleShooting()
        {
            Guide.Open("Troubleshooter");
        }
    }

    public enum MessageBoxIcon
    {
        None,
        Alert,
        Error,
        Warning
    }

    public class MessageBox
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public IEnumerable<string> Buttons { get; set; }

        public void OpenAsync(int playerIndex)
        {
            Guide.Open(Describe() + " for player " + playerIndex);
        }

        public void OpenAsync(ulong trackingId, int playerIndex)
        {
            Guide.Open(Describe() + " for player " + playerIndex + " tracked as " + trackingId);
        }

        private string Describe()
        {
            return string.Format("MessageBox \"{0}\": {1} [{2}] ({3})", Title, Text, string.Join(" | ", Buttons), Icon);
        }
    }
}
