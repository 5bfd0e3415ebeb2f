/*
 * Static entry points for artist data, each pairing a callback typed to the expected response
 * model with a query descriptor and handing both to the inherited BeginExecuteApiQuery. The
 * editorial request uses the versioned general template, while the list and single-artist requests
 * use the accounts template.
 */
using System;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class ArtistsRepository : AsyncDataRepository
    {
        private const string artistsMethod = "artist/list";

        private const string artistMethod = "artist/id/{0}";

        private const string edArtist2ArtistMethod = "module-data/get/Mobile/XboxEditorial2ArtistArtist";

        /// <summary>
        /// Uses ApiQueryData, so the URL carries version 1 and the xml suffix.
        /// </summary>
        public static void GetEditorial2ArtistsArtist(Action<EditorialArtists2Artist> callback)
        {
            BeginExecuteApiQuery(callback,
                                    new ApiQueryData
                                    {
                                        ApiMethod = edArtist2ArtistMethod
                                    }
                                 );
        }

        /// <summary>
        /// All three query elements are sent even when genres or order are left as empty strings,
        /// unlike the video listing, which drops empty filters.
        /// </summary>
        public static void GetArtistsWithOptionsAsync(Action<ResponsePageableList<ArtistModel>> callback, string genres = "", string order = "", int offset=0)
        {
            BeginExecuteApiQuery(callback,
                                    new AccountsApiQueryData
                                    {
                                        ApiMethod = artistsMethod,
                                        QueryElements = new[]
                                        {
                                            new System.Collections.Generic.KeyValuePair<string, object>("genres", genres),
                                            new System.Collections.Generic.KeyValuePair<string, object>("order", order),
                                            new System.Collections.Generic.KeyValuePair<string, object>("offset", offset)
                                        }
                                    }
                                 );
        }

        /// <summary>
        /// The id goes into the path rather than the query; id "42" gives method "artist/id/42".
        /// </summary>
        public static void GetArtist(Action<ArtistModel> callback, string id)
        {
           BeginExecuteApiQuery(callback, new AccountsApiQueryData()
           {
              ApiMethod = string.Format(artistMethod, id)
           });
        }
    }
}
