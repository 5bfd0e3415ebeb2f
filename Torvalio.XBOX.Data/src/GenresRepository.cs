/*
 * Requests the genre list through the versioned general template and returns it via the callback
 * as a ResponseGenreList.
 */
using System;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class GenresRepository : AsyncDataRepository
    {
        private const string GenreListMethod = "genre/list";

        /// <summary>
        /// The response model reads the result as key-value items, not as a plain list.
        /// </summary>
        public static void GetGenresList(Action<ResponseGenreList> callback)
        {
            BeginExecuteApiQuery(callback,
                                    new ApiQueryData
                                    {
                                        ApiMethod = GenreListMethod
                                    }
                                 );
        }
    }
}
