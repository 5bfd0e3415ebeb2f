/*
 * Drives continuous play: StartSession opens a recommendation session seeded from an entity, and
 * GetNextVideo asks that session for the following video. Both reply with a
 * RecommendationSessionResponse.
 */
using System;
using System.Collections.Generic;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class RecommendationSessionRepository : AsyncDataRepository
    {
        public static void StartSession(
            EntityTypes seedType,
            string entityId,
            bool allowExplicit,
            Action<RecommendationSessionResponse> callback)
        {
            // The seed type goes into the path by its enum name, followed by the entity id. The
            // explicit flag is inverted, so allowExplicit true sends excludeexplicit=False.
            var data = new AccountsApiQueryData
                           {
                               ApiMethod = string.Format("continuousplay/create/{0}/{1}", seedType, entityId),
                               QueryElements = new[]
                                                   {
                                                       new KeyValuePair<string, object>("excludeexplicit", !allowExplicit)
                                                   }
                           };
            BeginExecuteApiQuery(callback, data);
        }

        public static void GetNextVideo(string sessionID, Action<RecommendationSessionResponse> callback)
        {
            // Only the session id in the path identifies the session; this call adds no query
            // elements.
            var data = new AccountsApiQueryData
                           {
                               ApiMethod = string.Format("continuousplay/next/{0}", sessionID),
                           };
            BeginExecuteApiQuery(callback, data);
        }
    }
}
