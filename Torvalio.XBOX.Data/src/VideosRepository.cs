/*
 * Static video requests that build a "video/list" query or an id-in-path method, all through the
 * accounts template, and pass the callback to the inherited BeginExecuteApiQuery. Listing filters
 * are added only when supplied, and paging uses offset with an optional max.
 */
using System;
using System.Collections.Generic;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
   public class VideosRepository : AsyncDataRepository
   {
      private const string videosMethod = "video/list";

      private const string videoRenditionsMethod = "video/rendition/10/{0}";

      private const string videoMethod = "video/{0}";

      public static void GetVideosWithOptionsAsync(Action<ResponsePageableList<VideoModel>> callback, string genres = null, string order = null, int offset = 0)
      {
         // Offset is always sent, even at its default of 0.
         var pairs = new List<KeyValuePair<string, object>>
         {
            new KeyValuePair<string, object>("offset", offset),
         };

         // Null and empty filters are both dropped; genres "rock" with order null sends offset and
         // genres only.
         if (!string.IsNullOrEmpty(genres))
            pairs.Add(new KeyValuePair<string, object>("genres", genres));
         if (!string.IsNullOrEmpty(order))
            pairs.Add(new KeyValuePair<string, object>("order", order));

         BeginExecuteApiQuery(callback, new AccountsApiQueryData
         {
            ApiMethod = videosMethod,
            QueryElements = pairs
         });
      }

      /// <summary>
      /// The isrcs string is sent unchanged as a single query value.
      /// </summary>
      public static void GetVideosByIsrcs(Action<ResponsePageableList<VideoModel>> callback, string isrcs)
      {
         BeginExecuteApiQuery(callback, new AccountsApiQueryData
         {
            ApiMethod = videosMethod,
            QueryElements = new List<KeyValuePair<string, object>>
                                        {
                                            new KeyValuePair<string, object>("isrcs", isrcs)
                                        }

         });
      }

      /// <summary>
      /// Paging defaults to the first 20 items.
      /// </summary>
      public static void GetArtistVideos(Action<ResponsePageableList<VideoModel>> callback, string artistSafeName, int offset = 0, int max = 20)
      {
         // All three elements are always sent; offset 20 with max 20 asks for items 21 to 40.
         BeginExecuteApiQuery(callback, new AccountsApiQueryData
                 {
                     ApiMethod = videosMethod,
                     QueryElements = new[]
                                        {
                                            new KeyValuePair<string, object>("artist", artistSafeName),
                                            new KeyValuePair<string, object>("offset", offset),
                                            new KeyValuePair<string, object>("max", max),
                                        }
                 }
             );
      }

      /// <summary>
      /// The isrc goes after the fixed "video/rendition/10/" segment of the path.
      /// </summary>
      public static void GetVideoRenditions(Action<RenditionsResponse> callback, string isrc)
      {
          BeginExecuteApiQuery(callback,
              new AccountsApiQueryData
              {
                  ApiMethod = string.Format(videoRenditionsMethod, isrc)
              }
           );
      }

      /// <summary>
      /// Isrc "X1" gives method "video/X1"; the response is read directly as a VideoModel, not
      /// wrapped in a list.
      /// </summary>
      public static void GetVideo(Action<VideoModel> callback, string isrc)
      {
          BeginExecuteApiQuery(callback,
              new AccountsApiQueryData
              {
                  ApiMethod = string.Format(videoMethod, isrc)
              }
           );
      }
   }
}
