/*
 * Fixed app-wide values exposed as read-only static properties. Each getter returns a constant,
 * and the Uri is built as a new object on every read.
 */
using System;

namespace Torvalio.XBOX.Common
{
    public static class Settings
    {
        public static Uri ContentProviderAuthenticatedUrn
        {
            get
            {
                return new Uri("https://accounts.torvalio.com/");
            }
        }

        public static string FullAvatarUrlTemplate
        {
            get
            {
                // The {0} slot is filled with string.Format, which inserts the value as-is without
                // URL escaping.
                return "http://avatar.xboxlive.com/avatar/{0}/avatar-body.png";
            }
        }

        public static bool IsAdEnabled
        {
            get
            {
                return true;
            }
        }

        public static bool IsAuthenticationEnabled
        {
            get
            {
                return true;
            }
        }

        public static bool ShowVuiLog
        {
            // Logger's VUI methods check this, so while it is false they print nothing, even in
            // DEBUG builds.
            get { return false; }
        }

        /// <summary>
        /// Max number of items to populate in a non-user-scrolled list. Used for performance.
        /// </summary>
        public static int MaxListItems
        {
            get { return 150; }
        }


    }
}
