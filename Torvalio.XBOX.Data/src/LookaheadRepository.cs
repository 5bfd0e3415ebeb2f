/*
 * Requests suggestions for a partial query from the lookahead method and passes the parsed
 * LookaheadResult to the caller's callback.
 */
using System;
using System.Collections.Generic;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class LookaheadRepository : AsyncDataRepository
    {
        public static void GetSuggestionsAsync(Action<LookaheadResult> callback, string query)
        {
            // The query text is URL-escaped by the base class, and fullItems goes out as True.
            var data = new ApiQueryData
            {
                ApiMethod = "lookahead",
                QueryElements = new[]
                                    {
                                        new KeyValuePair<string, object>("q", query),
                                        new KeyValuePair<string, object>("fullItems", true)
                                    }
            };
            BeginExecuteApiQuery(callback, data);
        }
    }
}
