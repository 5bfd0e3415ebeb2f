/*
 * Holds the signed-in user's shared state and wraps the accounts API calls made for that user.
 * AuthenticationRepository.AuthenticateToken fills IsAccountLinked, SessionToken and CountryCode,
 * and BeginExecuteApiQuery reads CountryCode for its country_code header. Until authentication
 * links the account, these calls do nothing. Each call first checks IsAccountLinked, then passes
 * SessionToken as the user token with authentication required, which the base class adds as the
 * user authorization header. Reads return lists or settings, while writes return the empty Ok
 * model.
 */
using System;
using System.Collections.Generic;
using Torvalio.XBOX.Common;
using Torvalio.XBOX.Common.Network;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class UserRepository : AsyncDataRepository
    {
        /// <summary>
        /// Starts unlinked with no session or registration token. CountryCode keeps its default
        /// null, so no country header is sent until authentication sets one.
        /// </summary>
        static UserRepository()
        {
            RegistrationToken = null;
            IsAccountLinked = false;
            SessionToken = null;
        }

        public static bool IsAccountLinked { get; set; }
        /// <summary>
        /// Sent as the user token by every call in this class; it stays null until authentication
        /// returns a result.
        /// </summary>
        public static string SessionToken { get; set; }
        public static string RegistrationToken { get; set; }
        public static string CountryCode { get; set; }

        public static void GetUserSearchHistory(Action<List<TrackingSearchModel>> callback)
        {
            // When the account is not linked, the method returns without invoking the callback, so
            // a caller waiting on it never hears back. Every method in this class guards the same
            // way.
            if (!IsAccountLinked)
            {
                return;
            }

            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "history/get/search",
                IsAuthenticationRequired = true,
                UserToken = SessionToken
            };

            BeginExecuteApiQuery(callback, data);
        }

        /// <summary>
        /// The search term is sent escaped as the query value.
        /// </summary>
        public static void AddUserSearchHistory(string searchTerm, Action<Ok> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // Only the two history writes turn NavigateToErrorOnException off; the other calls
            // here leave it at its default.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "history/create/search",
                IsAuthenticationRequired = true,
                UserToken = SessionToken,
                NavigateToErrorOnException = false,
                QueryElements = new[] { new KeyValuePair<string, object>("query", searchTerm) }
            };

            BeginExecuteApiQuery(callback, data);
        }

        public static void GetUserVideoHistory(Action<List<TrackingWatchModel>> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // The country code is also copied onto the query data here, beside the country_code
            // header the base class adds. includeEntities goes out as True and quantity as 10.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "history/get/watch",
                IsAuthenticationRequired = true,
                CountryCode = CountryCode,
                UserToken = SessionToken,
                QueryElements = new[] 
                { 
                    new KeyValuePair<string, object>("includeEntities", true),
                    new KeyValuePair<string, object>("quantity", 10)
                }

            };
            BeginExecuteApiQuery(callback, data);
        }

        public static void AddUserVideoHistory(string isrc, Action<Ok> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // The ISRC goes out as the isrc value, with error navigation off as in the search
            // write.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "history/create/watch",
                IsAuthenticationRequired = true,
                UserToken = SessionToken,
                NavigateToErrorOnException = false,
                QueryElements = new[] { new KeyValuePair<string, object>("isrc", isrc) }
            };
            BeginExecuteApiQuery(callback, data);
        }

        /// <summary>
        /// Each returned UserPlaylistModel can be turned into a PlaylistEntity through
        /// GetPlaylistEntity.
        /// </summary>
        public static void GetUserPlaylists(Action<List<UserPlaylistModel>> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "user/get/playlists",
                IsAuthenticationRequired = true,
                UserToken = SessionToken
            };

            BeginExecuteApiQuery(callback, data);
        }

        public static void AddNewUserPlaylist(string playlistName, string isrc, Action<Ok> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // A new playlist is created with the single given ISRC in VideoIsrcs and the name sent
            // as title.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "user/create/playlist",
                IsAuthenticationRequired = true,
                UserToken = SessionToken,
                QueryElements = new[] 
                { 
                    new KeyValuePair<string, object>("VideoIsrcs", isrc),
                    new KeyValuePair<string, object>("title", playlistName)
                }
            };
            BeginExecuteApiQuery(callback, data);
        }

        public static void AddIsrcToUserPlaylist(string playlistID, string isrc, Action<Ok> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // The playlist id goes into the path, and the ISRC goes out with append=True in the
            // query.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = string.Format("user/update/playlist/{0}", playlistID),
                IsAuthenticationRequired = true,
                UserToken = SessionToken,
                QueryElements = new[] 
                { 
                    new KeyValuePair<string, object>("VideoIsrcs", isrc),
                    new KeyValuePair<string, object>("append", true)
                }
            };
            BeginExecuteApiQuery(callback, data);
        }

        /// <summary>
        /// Replies parse into UserSettingsModel rather than UserSettingEntity.
        /// </summary>
        public static void GetUserSettings(Action<UserSettingsModel> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "user/get/settings",
                IsAuthenticationRequired = true,
                UserToken = SessionToken
            };
            BeginExecuteApiQuery(callback, data);
        }

        public static void SetUserSetting(bool autoplay, bool shared, bool trackhistory, Action<Ok> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // Each bool is sent as True or False, and the trackhistory argument travels as
            // trackEnabled.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "user/update/settings",
                IsAuthenticationRequired = true,
                UserToken = SessionToken,
                QueryElements = new[] 
                { 
                    new KeyValuePair<string, object>("autoplay", autoplay),
                    new KeyValuePair<string, object>("shared", shared),
                    new KeyValuePair<string, object>("trackEnabled", trackhistory)
                }
            };
            BeginExecuteApiQuery(callback, data);
        }

        public static void GetUserVideoSuggestions(Action<List<VideoModel>> callback)
        {
            if (!IsAccountLinked)
            {
                return;
            }

            // includeEntities goes out as True, the same flag the watch history read sends.
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = "user/recommend/videos",
                IsAuthenticationRequired = true,
                UserToken = SessionToken,
                QueryElements = new[] { new KeyValuePair<string, object>("includeEntities", true) }
            };
            BeginExecuteApiQuery(callback, data);
        }
    }
}
