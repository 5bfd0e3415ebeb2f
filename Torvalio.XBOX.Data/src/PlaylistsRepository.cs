/*
 * Fetches one playlist by id through the accounts template and returns it to the callback as a
 * UserPlaylistModel.
 */
using System;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class PlaylistsRepository : AsyncDataRepository
    {
        private const string PlaylistMethod = "playlist/get/{0}";

        /// <summary>
        /// Playlist id "abc" gives method "playlist/get/abc" and a query element includeEntities
        /// set to the boolean true.
        /// </summary>
        public static void GetPlaylistAsync(Action<UserPlaylistModel> callback, string playlistId)
        {
            BeginExecuteApiQuery(callback, new AccountsApiQueryData
                {
                    ApiMethod = string.Format(PlaylistMethod, playlistId),
                    QueryElements = new[]
                                        {
                                            new System.Collections.Generic.KeyValuePair<string, object>("includeEntities", true)
                                        }

                }
             );
        }
    }
}
