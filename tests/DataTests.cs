/*
 * Runs each static data repository against the shared server fixture and its canned catalog,
 * checking the parsed models field by field. Every repository call takes a completion callback,
 * and Wait.For turns it into a blocking call that returns whatever the callback receives. The
 * constructor registers services and marks the account unlinked, so each test starts signed out.
 * User-specific tests call SignIn first, which authenticates a token and sets UserRepository's
 * static session state. Sharing the Server collection keeps these tests from running in parallel
 * with the advertising tests on the same fixture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvalio.XBOX.Data;
using Torvalio.XBOX.Data.Models;
using Xunit;

namespace Torvalio.XBOX.Tests
{
    [Collection("Server")]
    public class DataTests
    {
        public DataTests()
        {
            ServerFixture.RegisterServices();
            // The flag is static, so a sign-in from an earlier test would otherwise carry over.
            UserRepository.IsAccountLinked = false;
        }

        private static void SignIn()
        {
            // Any non-empty token is accepted. SignInHandsOnItsResult shows that an empty one is
            // refused.
            var result = Wait.For<TokenAuthEntity>(done => AuthenticationRepository.AuthenticateToken("xbox-live-token", done));
            Assert.True(result.Authenticated);
        }

        [Fact]
        public void Genres()
        {
            // Methods that take only the callback are passed to Wait.For directly. Result holds
            // the genres as key/value pairs in the order the server sends them.
            var genres = Wait.For<ResponseGenreList>(GenresRepository.GetGenresList).Result;
            Assert.Equal(new[] { "pop:Pop", "rock:Rock", "hiphop:Hip Hop" }, genres.Select(g => g.Key + ":" + g.Value));
        }

        [Fact]
        public void LookaheadFindsArtistsAndVideos()
        {
            var found = Wait.For<LookaheadResult>(done => LookaheadRepository.GetSuggestionsAsync(done, "LAN"));

            // GetArtistModel and GetVideoModel turn suggestion entries into the models the other
            // repositories return.
            var artist = found.Artists.Single().GetArtistModel();
            Assert.Equal("101", artist.ID);
            Assert.Equal("nova-lane", artist.UrlSafeName);
            Assert.Equal(2, artist.VideoCount);
            var video = found.Videos.Single().GetVideoModel();
            Assert.Equal("USTV11100002", video.Isrc);
            Assert.Equal("Paper Lanterns by Nova Lane", video.Title);
        }

        [Fact]
        public void Featured()
        {
            var top = Wait.For<FeaturedTopListingVideo>(FeaturedRepository.GetTopVideosAsync);
            Assert.Equal("USTV11100004", top.Videos.First().Isrc);

            var all = Wait.For<FeaturedTopListingMobileCarousel>(FeaturedRepository.GetCarouselExplicitAsync);
            var clean = Wait.For<FeaturedTopListingMobileCarousel>(FeaturedRepository.GetCarouselNonExplicitAsync);
            // The explicit carousel has four items and the non-explicit one three.
            Assert.Equal(4, all.Items.Count);
            Assert.Equal(MobileActionType.GoToVideo, all.Items[1].ActionType);
            // Target ids mix an ISRC with numeric ids, so ActionTargetId is compared as plain
            // strings.
            Assert.Equal(new[] { "USTV11100001", "102", "502" }, clean.Items.Select(i => i.ActionTargetId));

            var playlists = Wait.For<ResponseList<PlaylistEntity>>(FeaturedRepository.GetTopPlaylistsAsync).Result;
            Assert.Equal(new[] { "After Dark", "Morning Drive" }, playlists.Select(p => p.Title));
            Assert.Equal(2, playlists[0].VideoCount);

            var premieres = Wait.For<ResponsePageableList<VideoModel>>(FeaturedRepository.GetPremieresAsync);
            // Max is 10 even though only two videos come back, so it is reported separately from
            // the items returned.
            Assert.Equal(10, premieres.Max);
            Assert.Equal(new[] { "USTV11100002", "USTV11100004" }, premieres.Result.Select(v => v.Isrc));

            var seeds = Wait.For<StartWatchingCollection>(FeaturedRepository.GetStartWatching).Seeds;
            Assert.Equal(new[] { EntityTypes.Artist, EntityTypes.Genre, EntityTypes.Show }, seeds.Select(s => s.SeedType));
        }

        [Fact]
        public void Artists()
        {
            var pair = Wait.For<EditorialArtists2Artist>(ArtistsRepository.GetEditorial2ArtistsArtist);
            Assert.Equal("101", pair.ArtistID1);
            Assert.Equal("104", pair.ArtistID2);

            // The genre key pop and the Alphabetical order must give Lumen before Nova Lane.
            var pop = Wait.For<ResponsePageableList<ArtistModel>>(done => ArtistsRepository.GetArtistsWithOptionsAsync(done, "pop", "Alphabetical"));
            Assert.Equal(new[] { "Lumen", "Nova Lane" }, pop.Result.Select(a => a.Name));

            var artist = Wait.For<ArtistModel>(done => ArtistsRepository.GetArtist(done, "103"));
            Assert.Equal("MC Static", artist.Name);
            Assert.True(artist.IsOnTour);
        }

        [Fact]
        public void Videos()
        {
            var hiphop = Wait.For<ResponsePageableList<VideoModel>>(done => VideosRepository.GetVideosWithOptionsAsync(done, "hiphop", "MostViewed"));
            Assert.Equal(new[] { "USTV11100004", "USTV11100005" }, hiphop.Result.Select(v => v.Isrc));

            var byIsrcs = Wait.For<ResponsePageableList<VideoModel>>(done => VideosRepository.GetVideosByIsrcs(done, "USTV11100006,USTV11100003"));
            Assert.Equal(new[] { "Glass Garden", "Rust and Rails" }, byIsrcs.Result.Select(v => v.Title));

            // With the last two arguments 0 and 1, exactly one video comes back for the artist
            // name lumen.
            var byArtist = Wait.For<ResponsePageableList<VideoModel>>(done => VideosRepository.GetArtistVideos(done, "lumen", 0, 1));
            Assert.Equal("USTV11100002", byArtist.Result.Single().Isrc);
            Assert.Equal("Lumen", byArtist.Result[0].FeaturedArtists.Single().Name);

            // Renditions come back in server order, with the 1080p URL under /media/<isrc>/.
            var renditions = Wait.For<RenditionsResponse>(done => VideosRepository.GetVideoRenditions(done, "USTV11100004")).Renditions;
            Assert.Equal(new[] { "1080p", "720p" }, renditions.Select(r => r.Name));
            Assert.EndsWith("/media/USTV11100004/1080p.mp4", renditions[0].Url);

            var video = Wait.For<VideoModel>(done => VideosRepository.GetVideo(done, "USTV11100001"));
            Assert.Equal("Nova Lane", video.MainArtists.Single().Name);
            Assert.Equal(new[] { "Director", "Video Shot Location" }, video.Credits.Select(c => c.Key));
        }

        [Fact]
        public void Shows()
        {
            var shows = Wait.For<ResponseList<ShowEntity>>(ShowsRepository.GetAllShows).Result;
            Assert.Equal(new[] { "Backstage Sessions", "Street Cuts" }, shows.Select(s => s.Name));

            // The show id is read from the list's second entry instead of being hard-coded.
            var videos = Wait.For<ResponsePageableList<VideoModel>>(done => ShowsRepository.GetShowVideos(done, shows[1].ID));
            Assert.Equal(new[] { "USTV11100004", "USTV11100005" }, videos.Result.Select(v => v.Isrc));
        }

        [Fact]
        public void PlaylistById()
        {
            var playlist = Wait.For<UserPlaylistModel>(done => PlaylistsRepository.GetPlaylistAsync(done, "501"));
            // The cast to the extended entity is needed to reach the video list.
            var entity = (PlaylistEntityExtended)playlist.GetPlaylistEntity();
            Assert.Equal("Morning Drive", entity.Title);
            Assert.Equal(3, entity.VideoCount);
            Assert.Equal(new[] { "USTV11100001", "USTV11100003", "USTV11100006" }, entity.Videos.Select(v => v.Isrc));
        }

        [Fact]
        public void ContinuousPlay()
        {
            var session = Wait.For<RecommendationSessionResponse>(done => RecommendationSessionRepository.StartSession(EntityTypes.Show, "2", true, done));
            Assert.Equal("USTV11100004", session.RecommendedVideo.Isrc);
            // The session id returned by StartSession links the next call, which must recommend
            // the following video.
            var next = Wait.For<RecommendationSessionResponse>(done => RecommendationSessionRepository.GetNextVideo(session.SessionID, done));
            Assert.Equal("USTV11100005", next.RecommendedVideo.Isrc);
        }

        [Fact]
        public void SignInHandsOnItsResult()
        {
            SignIn();
            Assert.True(UserRepository.IsAccountLinked);
            Assert.Equal("US", UserRepository.CountryCode);
            // A successful sign-in also fills the country code and a session token.
            Assert.NotEmpty(UserRepository.SessionToken);

            // A refused empty token must also clear the link state set by the sign-in above.
            var refused = Wait.For<TokenAuthEntity>(done => AuthenticationRepository.AuthenticateToken("", done));
            Assert.False(refused.Authenticated);
            Assert.False(UserRepository.IsAccountLinked);
        }

        [Fact]
        public void SearchAndWatchHistory()
        {
            SignIn();
            Wait.For<Ok>(done => UserRepository.AddUserSearchHistory("nova", done));
            Wait.For<Ok>(done => UserRepository.AddUserSearchHistory("static", done));
            // Search history comes back newest first: static, added last, precedes nova.
            Assert.Equal(new[] { "static", "nova" }, Wait.For<List<TrackingSearchModel>>(UserRepository.GetUserSearchHistory).Select(s => s.Query));

            Wait.For<Ok>(done => UserRepository.AddUserVideoHistory("USTV11100003", done));
            Wait.For<Ok>(done => UserRepository.AddUserVideoHistory("USTV11100001", done));
            var watched = Wait.For<List<TrackingWatchModel>>(UserRepository.GetUserVideoHistory);
            // Watch history is also newest first, so USTV11100001, added last, leads.
            Assert.Equal(new[] { "Midnight Signal", "Rust and Rails" }, watched.Select(w => w.Video.Title));
        }

        [Fact]
        public void UserPlaylists()
        {
            SignIn();
            Wait.For<Ok>(done => UserRepository.AddNewUserPlaylist("Mine", "USTV11100001", done));
            // After the creation call, exactly one playlist must exist. Its Id is the target for
            // adding a second ISRC.
            var created = Wait.For<List<UserPlaylistModel>>(UserRepository.GetUserPlaylists).Single();
            Wait.For<Ok>(done => UserRepository.AddIsrcToUserPlaylist(created.Id, "USTV11100006", done));

            var playlist = Wait.For<List<UserPlaylistModel>>(UserRepository.GetUserPlaylists).Single();
            Assert.Equal("Mine", playlist.Title);
            Assert.Equal(new[] { "USTV11100001", "USTV11100006" }, playlist.Videos.Select(v => v.Isrc));
        }

        [Fact]
        public void Settings()
        {
            SignIn();
            // The three flags map to AutoPlay, ShareMyViewing.Shared and
            // HistorySettings.TrackEnabled, as the asserts below show.
            Wait.For<Ok>(done => UserRepository.SetUserSetting(true, false, false, done));
            var settings = Wait.For<UserSettingsModel>(UserRepository.GetUserSettings);
            Assert.True(settings.AutoPlay);
            Assert.False(settings.ShareMyViewing.Shared);
            Assert.False(settings.HistorySettings.TrackEnabled);
        }

        [Fact]
        public void SuggestionsFollowTheWatchHistory()
        {
            SignIn();
            Wait.For<Ok>(done => UserRepository.AddUserVideoHistory("USTV11100001", done));
            // After USTV11100001 is watched, the suggestions must consist of USTV11100002 alone.
            Assert.Equal(new[] { "USTV11100002" }, Wait.For<List<VideoModel>>(UserRepository.GetUserVideoSuggestions).Select(v => v.Isrc));
        }

        [Fact]
        public void UserCallWhileSignedOutNeverCallsBack()
        {
            var answered = new TaskCompletionSource<UserSettingsModel>();
            // While signed out, the callback must never run. TrySetResult would complete the task
            // if it did, and the 500 ms wait must time out.
            UserRepository.GetUserSettings(settings => answered.TrySetResult(settings));
            Assert.False(answered.Task.Wait(500));
        }
    }
}
