/*
 * Static requests for home-screen content, each choosing a method path and a response model and
 * passing both to the inherited BeginExecuteApiQuery. Most use the versioned general template, one
 * asks for API version 3, and premieres go through the accounts template with its query string
 * built into the method path.
 */
using System;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public class FeaturedRepository : AsyncDataRepository
    {
        /// <summary>
        /// The explicit and non-explicit carousels differ only in method path; callers pick one
        /// through GetCarouselExplicitAsync or GetCarouselNonExplicitAsync.
        /// </summary>
        private const string CarouselMethod = "module-data/get/xbox/homecarousel";
        private const string NoExplicitCarouselMethod = "module-data/get/xbox/homecarouselnoexplicit";

        private const string TopPlaylistsMethod = "featured/topplaylists";

        /// <summary>
        /// The query string is part of the method constant, so QueryElements stays empty;
        /// AccountsApiQueryData.GetUrl puts this whole string, including
        /// "?isPremiere=true&amp;max=10", after the accounts template path.
        /// </summary>
        private const string PremieresMethod = "video/list?isPremiere=true&max=10";

        private const string TopVideosMethod = "module-data/get/portal/topvideos";

        private const string StartWatchingMethod = "module-data/get/xbox/xboxstartwatching";

        public static void GetTopVideosAsync(Action<FeaturedTopListingVideo> callback)
        {
            BeginExecuteApiQuery(callback,
                                 new ApiQueryData
                                 {
                                     ApiMethod = TopVideosMethod
                                 }
                                 );
        }

        public static void GetCarouselNonExplicitAsync(Action<FeaturedTopListingMobileCarousel> callback)
        {
            BeginExecuteApiQuery(callback,
                                 new ApiQueryData
                                 {
                                     ApiMethod = NoExplicitCarouselMethod
                                 }
                                 );
        }

        public static void GetCarouselExplicitAsync(Action<FeaturedTopListingMobileCarousel> callback)
        {
            BeginExecuteApiQuery(callback,
                                 new ApiQueryData
                                 {
                                     ApiMethod = CarouselMethod
                                 }
                                 );
        }


        /// <summary>
        /// ApiVersion 3 makes the formatted path start "v3/" instead of the default "v1/".
        /// </summary>
        public static void GetTopPlaylistsAsync(Action<ResponseList<PlaylistEntity>> callback)
        {
            BeginExecuteApiQuery(callback,
                new ApiQueryData
                {
                    ApiMethod = TopPlaylistsMethod,
                    ApiVersion = 3
                }
            );
        }

        /// <summary>
        /// The accounts template has no version or format placeholders, so no ".xml" suffix is
        /// added.
        /// </summary>
        public static void GetPremieresAsync(Action<ResponsePageableList<VideoModel>> callback)
        {
            BeginExecuteApiQuery(callback,
               new AccountsApiQueryData
               {
                   ApiMethod = PremieresMethod
               }
            );
        }


        public static void GetStartWatching(Action<StartWatchingCollection> callback)
        {
           BeginExecuteApiQuery(callback,
               new ApiQueryData()
               {
                   ApiMethod = StartWatchingMethod
               }
            );
        }
    }
}
