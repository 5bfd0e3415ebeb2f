/*
 * Fetches the list of all shows, and the paged video list for a single show.
 */
using System;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class ShowsRepository : AsyncDataRepository
    {
        private const string ShowListMethod = "show/list";
        /// <summary>
        /// The show id goes into the method's own query string, so id 42 gives video/list?show=42.
        /// </summary>
        private const string ShowVideoMethod = "video/list?show={0}";

        public static void GetShowVideos(Action<ResponsePageableList<VideoModel>> callback, int id)
        {
            AccountsApiQueryData data = new AccountsApiQueryData()
            {
                ApiMethod = string.Format(ShowVideoMethod, id)
            };
            BeginExecuteApiQuery(callback, data);
        }

        public static void GetAllShows(Action<ResponseList<ShowEntity>> callback) 
        {
            // Uses the plain ApiQueryData, not the AccountsApiQueryData that GetShowVideos builds.
            var data = new ApiQueryData
            {
                ApiMethod = ShowListMethod,
            };
            BeginExecuteApiQuery(callback, data);
        }
    }
}
