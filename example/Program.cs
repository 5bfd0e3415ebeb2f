// Shows the three libraries in use as an app would, against the stand-in server:
//   dotnet run --project stubs/TorvalioServer -- 5080
//   dotnet run --project example -- http://127.0.0.1:5080 TERM
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.GamerServices;
using Torvalio.XBOX.Advertising;
using Torvalio.XBOX.Advertising.Enumerations;
using Torvalio.XBOX.Common;
using Torvalio.XBOX.Common.Helpers;
using Torvalio.XBOX.Common.Network;
using Torvalio.XBOX.Common.Serialization;
using Torvalio.XBOX.Data;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var baseUrl = args[0].TrimEnd('/');
            // With no second argument the term is empty, and the TorvalioServer in stubs then
            // matches every artist and video name, since an empty string is found in any text.
            var term = args.Length > 1 ? args[1] : string.Empty;

            IoC.Register<ISerialization, XmlSerialization>();
            IoC.Register<INetworkWebRequestMaker, NetworkWebRequestMaker>();
            // These two templates point the libraries at the given server, on the same routes that
            // TorvalioServer answers: /mobile/v{n}/{method}.xml and /xbox/{method}.
            ApiQueryData.ApiBaseUrlTemplate = baseUrl + "/mobile/v{0}/{1}.{2}";
            AccountsApiQueryData.AccountsBaseUrlTemplate = baseUrl + "/xbox/{0}";

            // Call returns null when no answer comes within 10 seconds, so a null here is taken to
            // mean the server is not reachable.
            if (Call<TokenAuthEntity>(done => AuthenticationRepository.AuthenticateToken("example-user", done)) == null)
            {
                Console.Error.WriteLine("No answer from " + baseUrl + ": is the server running?");
                return 1;
            }
            Console.WriteLine("Signed in: {0}, country {1}", UserRepository.IsAccountLinked, UserRepository.CountryCode);

            Console.WriteLine("Genres:");
            foreach (var genre in Call<ResponseGenreList>(GenresRepository.GetGenresList).Result)
            {
                Console.WriteLine("  " + genre.Value);
            }

            Console.WriteLine("Lookahead for \"{0}\":", term);
            var found = Call<LookaheadResult>(done => LookaheadRepository.GetSuggestionsAsync(done, term));
            // Cast brings both lists to one element type so that Concat can join them: artists
            // print first, then videos.
            foreach (var result in found.Artists.Cast<BaseLookaheadResult>().Concat(found.Videos))
            {
                Console.WriteLine("  {0}: {1}", result.EntityType, result.Title);
            }

            Console.WriteLine("Videos:");
            var videos = Call<ResponsePageableList<VideoModel>>(done => VideosRepository.GetVideosWithOptionsAsync(done)).Result;
            foreach (var video in videos)
            {
                Console.WriteLine("  {0} {1}", video.Isrc, video.Title);
            }

            // Setting Hostname sends the ad request to the same server as the API calls.
            var ads = new AdManager(AdvertisementNetwork.Production, AdResponseType.VAST2, AdSlotType.a, AdSlotTimePosition.PREROLL) { Hostname = baseUrl };
            var received = new ManualResetEventSlim();
            // The handler is attached before the request is made, so an answer that arrives
            // quickly still sets the event.
            ads.OnAdReceived += (sender, e) => received.Set();
            // Only the first video's Isrc is used, so at least one video must have come back.
            ads.RequestAdPreRoll(videos.First().Isrc, TorvalioSiteSections.xbox360_watch);
            // The return value of Wait is ignored; after a 10-second timeout, IsAdPresent decides
            // what is printed.
            received.Wait(10000);
            Console.WriteLine("Pre-roll ad video: " + (ads.IsAdPresent() ? ads.CreativeGetMediaFileUrl(CreativeMediaFileType.Video) : "none"));

            new MessageBoxHelper { Title = "Torvalio", Text = "Thanks for watching.", ButtonStrings = { "OK" } }.Show();
            // Checks Guide.LastOpened every 50 ms, at most 100 times (about 5 seconds), and stops
            // as soon as it is set.
            for (var i = 0; i < 100 && Guide.LastOpened == null; i++)
            {
                Thread.Sleep(50);
            }
            Console.WriteLine("The stand-in opened: " + Guide.LastOpened);
            return 0;
        }

        /// <summary>
        /// Starts a call that answers through a callback and waits for what it hands on.
        /// </summary>
        private static T Call<T>(Action<Action<T>> call)
        {
            var answer = new TaskCompletionSource<T>();
            // TrySetResult keeps the first answer. A second callback is ignored rather than
            // throwing.
            call(result => answer.TrySetResult(result));
            // Blocks the calling thread for up to 10 seconds. If nothing arrives, it returns
            // default(T), which is null for the reference types used here.
            return answer.Task.Wait(10000) ? answer.Task.Result : default(T);
        }
    }
}
