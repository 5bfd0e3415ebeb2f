// Stand-in for the servers that can't be had here: the content API (/mobile/v{n}/{method}.xml),
// the accounts API (/xbox/{method}) and the ad network (/ad/...). It listens on 127.0.0.1 only,
// answers from catalogue.xml, the request and what each signed-in user stored, and writes the XML
// that the client libraries' models read. Sign-in is a plain stand-in: any non-empty
// Authorization header signs in. Start it with: dotnet run --project stubs/TorvalioServer -- PORT
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace TorvalioServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            new ApiServer(Path.Combine(AppContext.BaseDirectory, "catalogue.xml")).Start(port);
            Console.WriteLine("Listening on http://127.0.0.1:{0}/", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class ApiServer
    {
        private static readonly XNamespace Api = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models";
        private static readonly XNamespace Mobile = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models";
        private static readonly XNamespace Web = "http://schemas.datacontract.org/2004/07/Torvalio.Web.Common.Models";
        private static readonly XNamespace Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
        private const int PageSize = 20;

        private readonly XElement catalogue;
        private readonly List<XElement> artists, videos;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, User> users = new Dictionary<string, User>();
        private readonly List<UserPlaylist> userPlaylists = new List<UserPlaylist>();
        private readonly Dictionary<string, Tuple<string, Queue<XElement>>> playSessions = new Dictionary<string, Tuple<string, Queue<XElement>>>();
        private readonly List<string> adRequests = new List<string>();
        private readonly Dictionary<string, int> adHits = new Dictionary<string, int>();

        private class User
        {
            public string Id;
            public readonly List<Tuple<DateTime, string>> Searches = new List<Tuple<DateTime, string>>();
            public readonly List<Tuple<DateTime, string>> Watches = new List<Tuple<DateTime, string>>();
            public bool AutoPlay, Shared = true, TrackEnabled = true;
            public DateTime SettingsModified = DateTime.UtcNow;
        }

        private class UserPlaylist
        {
            public string Id, Owner, Title;
            public List<string> Isrcs;
            public DateTime Created, Modified;

            /// <summary>
            /// The catalogue entry that a catalogue playlist is read from; null for one a user made.
            /// </summary>
            public XElement Listed;
        }

        public ApiServer(string cataloguePath)
        {
            catalogue = XElement.Load(cataloguePath);
            artists = catalogue.Elements("artist").ToList();
            videos = catalogue.Elements("video").ToList();
        }

        public void Start(int port)
        {
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    Respond(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Respond(HttpListenerContext context)
        {
            int status;
            XElement body = null;
            try
            {
                status = Handle(context.Request, out body);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                status = 500;
            }
            context.Response.StatusCode = status;
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "utf-8", null) + body.ToString());
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }

        private int Handle(HttpListenerRequest request, out XElement body)
        {
            body = null;
            var path = request.Url.AbsolutePath;
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            var baseUrl = request.Url.GetLeftPart(UriPartial.Authority);
            if (path.StartsWith("/ad/"))
            {
                body = Ad(path, request.Url.Query, baseUrl);
                return 200;
            }
            if (string.IsNullOrEmpty(request.Headers["X-TORVALIO-Private-Key"]))
            {
                return 401;
            }
            var content = Regex.Match(path, @"^/mobile/v\d+/(.+)\.xml$");
            if (content.Success)
            {
                body = Content(content.Groups[1].Value, query);
            }
            else if (path.StartsWith("/xbox/"))
            {
                var method = path.Substring("/xbox/".Length).Split('/');
                User user = null;
                if (method[0] == "history" || (method[0] == "user" && method[1] != "PARTNERNET"))
                {
                    var token = request.Headers["X-TORVALIO-UserAuthorization"];
                    if (token == null || !users.TryGetValue(token, out user))
                    {
                        return 401;
                    }
                }
                body = Accounts(method, query, request, user, baseUrl);
            }
            return body == null ? 404 : 200;
        }

        // ---- Content API ----

        private XElement Content(string method, NameValueCollection query)
        {
            switch (method)
            {
                case "genre/list":
                    return new XElement(Api + "response", new XAttribute(XNamespace.Xmlns + "a", Arrays),
                        new XElement(Api + "result", catalogue.Elements("genre").Select(g =>
                            new XElement(Arrays + "KeyValueOfstringstring",
                                new XElement(Arrays + "Key", A(g, "key")), new XElement(Arrays + "Value", A(g, "name"))))));
                case "lookahead":
                    var q = query["q"] ?? string.Empty;
                    return new XElement(Web + "JsonLookaheadResult",
                        new XElement(Web + "Artists", artists.Where(a => Holds(A(a, "name"), q)).Select(a =>
                            new XElement(Web + "JsonLookaheadArtistResult",
                                new XElement(Web + "id", A(a, "id")), new XElement(Web + "name", A(a, "name")),
                                new XElement(Web + "img", A(a, "image")), new XElement(Web + "urlKey", A(a, "safe")),
                                new XElement(Web + "url", "artist/" + A(a, "safe")),
                                new XElement(Web + "numOfVideos", VideosOf(a).Count())))),
                        new XElement(Web + "Videos", videos.Where(v => Holds(A(v, "title"), q)).Select(v =>
                            new XElement(Web + "JsonLookaheadVideoResult",
                                new XElement(Web + "isrc", A(v, "isrc")), new XElement(Web + "img", Thumbnail(v)),
                                new XElement(Web + "name", A(v, "title")), new XElement(Web + "url", "video/" + A(v, "isrc")),
                                new XElement(Web + "artistName", string.Join(", ", MainArtists(v).Select(a => A(a, "name")))),
                                new XElement(Web + "viewCount", Views(v)), new XElement(Web + "isExplicit", Flag(v, "explicit"))))));
                case "show/list":
                    return ResponseList(catalogue.Elements("show").Select(s => new XElement(Mobile + "show",
                        new XElement(Mobile + "id", A(s, "id")), new XElement(Mobile + "name", A(s, "name")),
                        new XElement(Mobile + "description", A(s, "description")), new XElement(Mobile + "about", A(s, "about")),
                        new XElement(Mobile + "image_url", A(s, "image")))));
                case "featured/topplaylists":
                    return ResponseList(catalogue.Elements("playlist").OrderByDescending(p => (long)p.Attribute("favorites")).Select(p =>
                        new XElement(Mobile + "playlist",
                            new XElement(Mobile + "playlist_id", A(p, "id")), new XElement(Mobile + "id", A(p, "id")),
                            new XElement(Mobile + "title", A(p, "title")), new XElement(Mobile + "description", A(p, "description")),
                            new XElement(Mobile + "username", A(p, "user")), new XElement(Mobile + "image_url", A(p, "image")),
                            new XElement(Mobile + "videocount", Split(A(p, "videos")).Count()),
                            new XElement(Mobile + "favoritecount", A(p, "favorites")))));
                case "module-data/get/portal/topvideos":
                    return new XElement("FeaturedTopListingVideo", new XElement("Videos",
                        videos.OrderByDescending(Views).Select(v => new XElement("VideoIsrc", new XElement("Isrc", A(v, "isrc"))))));
                case "module-data/get/xbox/homecarousel":
                case "module-data/get/xbox/homecarouselnoexplicit":
                    var tiles = catalogue.Elements("tile");
                    if (method.EndsWith("noexplicit"))
                    {
                        tiles = tiles.Where(t => !(A(t, "action") == "GoToVideo" && Flag(Video(A(t, "target")), "explicit")));
                    }
                    return new XElement("FeaturedTopListingMobileCarousel", new XElement("Items", tiles.Select(t =>
                        new XElement("MobileCarouselDataModel",
                            new XElement("PrimaryText", A(t, "primary")), new XElement("SecondaryText", A(t, "secondary")),
                            new XElement("ImageUrl", A(t, "image")), new XElement("ImageWideUrl", A(t, "wide")),
                            new XElement("ActionTargetId", A(t, "target")), new XElement("ActionType", A(t, "action")),
                            new XElement("IsLiveStream", false)))));
                case "module-data/get/xbox/xboxstartwatching":
                    return new XElement(Web + "StartWatchingCollection", new XElement(Web + "Seeds",
                        catalogue.Elements("seed").Select(s => new XElement(Web + "RecommendationSeed",
                            new XElement(Web + "ThumbnailUrl", A(s, "thumb")), new XElement(Web + "DisplayText", A(s, "text")),
                            new XElement(Web + "SeedValue", A(s, "value")), new XElement(Web + "SeedType", A(s, "type"))))));
                case "module-data/get/Mobile/XboxEditorial2ArtistArtist":
                    var pair = catalogue.Element("editorial");
                    return new XElement(Web + "XboxEditorial2ArtistArtist",
                        new XElement(Web + "ArtistID1", A(pair, "artist1")), new XElement(Web + "ArtistID2", A(pair, "artist2")));
            }
            return null;
        }

        private static XElement ResponseList(IEnumerable<XElement> items)
        {
            return new XElement(Api + "response", new XAttribute(XNamespace.Xmlns + "a", Mobile),
                new XElement(Api + "success", true), new XElement(Api + "result", items));
        }

        // ---- Accounts API ----

        private XElement Accounts(string[] method, NameValueCollection query, HttpListenerRequest request, User user, string baseUrl)
        {
            switch (method)
            {
                case ["user", "PARTNERNET", "authenticate"]:
                    var signedIn = !string.IsNullOrEmpty(request.Headers["Authorization"]);
                    string token = null;
                    if (signedIn)
                    {
                        token = Guid.NewGuid().ToString("N");
                        users[token] = new User { Id = "user-" + (users.Count + 1) };
                    }
                    return new XElement("TokenAuthEntity", new XElement("Authenticated", signedIn),
                        new XElement("SessionToken", token), new XElement("CountryCode", signedIn ? A(catalogue, "country") : null));
                case ["artist", "list"]:
                    var genre = query["genres"];
                    var found = artists.Where(a => string.IsNullOrEmpty(genre) || VideosOf(a).Any(v => A(v, "genre") == genre));
                    return Page("ArtistModel", Order(found, query["order"], a => VideosOf(a).Sum(Views), a => A(a, "name")), query, Artist);
                case ["artist", "id", var id]:
                    var artist = artists.FirstOrDefault(a => A(a, "id") == id);
                    return artist == null ? null : Artist(artist);
                case ["video", "list"]:
                    return Page("VideoModel", FindVideos(query), query, v => VideoModel(v));
                case ["video", "rendition", "10", var isrc]:
                    var rendered = Video(isrc);
                    return rendered == null ? null : new XElement("RenditionsResponse", new XElement("renditions",
                        rendered.Elements("rendition").Select(r => new XElement("RenditionEntity",
                            new XAttribute("url", string.Format("{0}/media/{1}/{2}.mp4", baseUrl, isrc, A(r, "name"))),
                            new XAttribute("name", A(r, "name"))))));
                case ["video", var isrc]:
                    var video = Video(isrc);
                    return video == null ? null : VideoModel(video);
                case ["playlist", "get", var id]:
                    var requested = Playlist(id);
                    return requested == null ? null : PlaylistModel(requested, Bool(query["includeEntities"]));
                case ["continuousplay", "create", var type, var id]:
                    var related = Related(type, id);
                    if (related == null)
                    {
                        return null;
                    }
                    if (Bool(query["excludeexplicit"]))
                    {
                        related = related.Where(v => !Flag(v, "explicit"));
                    }
                    var newSession = Guid.NewGuid().ToString("N");
                    playSessions[newSession] = Tuple.Create(type, new Queue<XElement>(related));
                    return NextVideo(newSession);
                case ["continuousplay", "next", var sessionId]:
                    return playSessions.ContainsKey(sessionId) ? NextVideo(sessionId) : null;
                case ["history", "create", "search"]:
                    user.Searches.Insert(0, Tuple.Create(DateTime.UtcNow, query["query"]));
                    return new XElement("Ok");
                case ["history", "get", "search"]:
                    return new XElement("ArrayOfTrackingSearchModel", user.Searches.Select(s => new XElement("TrackingSearchModel",
                        new XElement("UserId", user.Id), new XElement("CreatedDate", s.Item1), new XElement("ModifiedDate", s.Item1),
                        new XElement("Query", s.Item2))));
                case ["history", "create", "watch"]:
                    user.Watches.Insert(0, Tuple.Create(DateTime.UtcNow, query["isrc"]));
                    return new XElement("Ok");
                case ["history", "get", "watch"]:
                    var quantity = query["quantity"] == null ? int.MaxValue : int.Parse(query["quantity"]);
                    var withVideos = Bool(query["includeEntities"]);
                    return new XElement("ArrayOfTrackingWatchModel", user.Watches.Take(quantity).Select(w =>
                    {
                        var watchedVideo = withVideos ? Video(w.Item2) : null;
                        return new XElement("TrackingWatchModel",
                            new XElement("CreatedDate", w.Item1), new XElement("Isrc", w.Item2),
                            watchedVideo == null ? null : VideoModel(watchedVideo, "Video"),
                            new XElement("ModifiedDate", w.Item1), new XElement("UserId", user.Id));
                    }));
                case ["user", "create", "playlist"]:
                    userPlaylists.Add(new UserPlaylist
                    {
                        Id = "u" + (userPlaylists.Count + 1), Owner = user.Id, Title = query["title"],
                        Isrcs = Split(query["VideoIsrcs"]).ToList(), Created = DateTime.UtcNow, Modified = DateTime.UtcNow
                    });
                    return new XElement("Ok");
                case ["user", "update", "playlist", var id]:
                    var playlist = userPlaylists.FirstOrDefault(p => p.Id == id && p.Owner == user.Id);
                    if (playlist == null)
                    {
                        return null;
                    }
                    if (!Bool(query["append"]))
                    {
                        playlist.Isrcs.Clear();
                    }
                    playlist.Isrcs.AddRange(Split(query["VideoIsrcs"]));
                    playlist.Modified = DateTime.UtcNow;
                    return new XElement("Ok");
                case ["user", "get", "playlists"]:
                    return new XElement("ArrayOfUserPlaylistModel",
                        userPlaylists.Where(p => p.Owner == user.Id).Select(p => PlaylistModel(p, true)));
                case ["user", "update", "settings"]:
                    user.AutoPlay = Bool(query["autoplay"]);
                    user.Shared = Bool(query["shared"]);
                    user.TrackEnabled = Bool(query["trackEnabled"]);
                    user.SettingsModified = DateTime.UtcNow;
                    return new XElement("Ok");
                case ["user", "get", "settings"]:
                    return new XElement("UserSettingsModel", new XElement("UserId", user.Id),
                        new XElement("ModifiedDate", user.SettingsModified), new XElement("AutoPlay", user.AutoPlay),
                        new XElement("ShareMyViewing", new XElement("Shared", user.Shared)),
                        new XElement("HistorySettings", new XElement("TrackEnabled", user.TrackEnabled)));
                case ["user", "recommend", "videos"]:
                    var watched = user.Watches.Select(w => w.Item2).ToList();
                    var liked = watched.Select(Video).Where(v => v != null).SelectMany(MainArtists).ToList();
                    var suggested = videos.Where(v => !watched.Contains(A(v, "isrc")) && MainArtists(v).Any(liked.Contains)).ToList();
                    if (suggested.Count == 0)
                    {
                        suggested = videos.OrderByDescending(Views).ToList();
                    }
                    return new XElement("ArrayOfVideoModel", suggested.Select(v => VideoModel(v)));
            }
            return null;
        }

        private IEnumerable<XElement> FindVideos(NameValueCollection query)
        {
            IEnumerable<XElement> found = videos;
            if (!string.IsNullOrEmpty(query["isrcs"]))
            {
                found = Split(query["isrcs"]).Select(Video).Where(v => v != null);
            }
            if (!string.IsNullOrEmpty(query["genres"]))
            {
                var genres = Split(query["genres"]).ToList();
                found = found.Where(v => genres.Contains(A(v, "genre")));
            }
            if (!string.IsNullOrEmpty(query["artist"]))
            {
                found = found.Where(v => MainArtists(v).Concat(FeaturedArtists(v)).Any(a => A(a, "safe") == query["artist"]));
            }
            if (!string.IsNullOrEmpty(query["show"]))
            {
                found = found.Where(v => A(v, "show") == query["show"]);
            }
            if (Bool(query["isPremiere"]))
            {
                found = found.Where(v => Flag(v, "premiere"));
            }
            return Order(found, query["order"], Views, v => A(v, "title"));
        }

        private IEnumerable<XElement> Related(string type, string id)
        {
            switch (type)
            {
                case "Video":
                    var seed = Video(id);
                    return seed == null ? null : videos.Where(v => v != seed && MainArtists(v).Intersect(MainArtists(seed)).Any());
                case "Artist":
                    return videos.Where(v => A(v, "artist") == id);
                case "Genre":
                    return videos.Where(v => A(v, "genre") == id);
                case "Show":
                    return videos.Where(v => A(v, "show") == id);
                case "Playlist":
                    var playlist = Playlist(id);
                    return playlist == null ? null : playlist.Isrcs.Select(Video).Where(v => v != null);
            }
            return null;
        }

        private XElement NextVideo(string sessionId)
        {
            var session = playSessions[sessionId];
            return new XElement("ContinuousPlaySession", new XElement("SessionID", sessionId), new XElement("SessionType", session.Item1),
                session.Item2.Count > 0 ? VideoModel(session.Item2.Dequeue(), "RecommendedVideo") : null);
        }

        private static XElement Page(string item, IEnumerable<XElement> found, NameValueCollection query, Func<XElement, XElement> write)
        {
            var offset = string.IsNullOrEmpty(query["offset"]) ? 0 : int.Parse(query["offset"]);
            var max = string.IsNullOrEmpty(query["max"]) ? PageSize : int.Parse(query["max"]);
            return new XElement("ResponsePageableListOf" + item, new XElement("Offset", offset), new XElement("Max", max),
                new XElement("Result", found.Skip(offset).Take(max).Select(write)));
        }

        private static IEnumerable<XElement> Order(IEnumerable<XElement> items, string order, Func<XElement, long> views, Func<XElement, string> name)
        {
            switch (order)
            {
                case "MostViewed":
                    return items.OrderByDescending(views);
                case "Alphabetical":
                    return items.OrderBy(name, StringComparer.OrdinalIgnoreCase);
            }
            return items;
        }

        /// <summary>
        /// A playlist that a user made, else the catalogue's playlist of that id, else null.
        /// </summary>
        private UserPlaylist Playlist(string id)
        {
            var own = userPlaylists.FirstOrDefault(p => p.Id == id);
            var listed = catalogue.Elements("playlist").FirstOrDefault(p => A(p, "id") == id);
            return own ?? (listed == null ? null : new UserPlaylist
            {
                Id = id, Title = A(listed, "title"), Isrcs = Split(A(listed, "videos")).ToList(), Listed = listed
            });
        }

        private XElement PlaylistModel(UserPlaylist playlist, bool withVideos)
        {
            var listed = playlist.Listed;
            return new XElement("UserPlaylistModel",
                new XElement("UserId", playlist.Owner ?? A(listed, "user")), new XElement("Id", playlist.Id),
                new XElement("CreationDate", playlist.Created), new XElement("ModifiedDate", playlist.Modified),
                new XElement("VideoIsrcs", string.Join(",", playlist.Isrcs)), new XElement("IsPublic", listed != null),
                new XElement("IsActive", true), new XElement("Title", playlist.Title),
                new XElement("Description", listed == null ? null : A(listed, "description")),
                new XElement("ImageFileName", listed == null ? null : A(listed, "image")),
                withVideos ? new XElement("Videos", playlist.Isrcs.Select(Video).Where(v => v != null).Select(v => VideoModel(v))) : null,
                new XElement("NumberOfVideos", playlist.Isrcs.Count));
        }

        private XElement Artist(XElement artist)
        {
            return new XElement("ArtistModel",
                new XElement("ID", A(artist, "id")), new XElement("Name", A(artist, "name")),
                new XElement("MainImageUrl", A(artist, "image")), new XElement("UrlSafeName", A(artist, "safe")),
                new XElement("IsOnTour", Flag(artist, "onTour")), new XElement("FavoriteCount", A(artist, "favorites")),
                new XElement("VideoCount", VideosOf(artist).Count()));
        }

        private XElement VideoModel(XElement video, string name = "VideoModel")
        {
            return new XElement(name,
                new XElement("Isrc", A(video, "isrc")), new XElement("Title", A(video, "title")),
                new XElement("ThumbnailUrl", Thumbnail(video)), new XElement("DurationInSeconds", A(video, "duration")),
                new XElement("VideoYear", A(video, "year")), new XElement("ViewCount", Views(video)),
                new XElement("IsPremiere", Flag(video, "premiere")), new XElement("IsExplicit", Flag(video, "explicit")),
                new XElement("IsHD", Flag(video, "hd")),
                new XElement("MainArtists", MainArtists(video).Select(Artist)),
                new XElement("FeaturedArtists", FeaturedArtists(video).Select(Artist)),
                new XElement("Credits", video.Elements("credit").Select(c =>
                    new XElement("VideoCreditModel", new XElement("Credit", A(c, "type")), new XElement("Value", A(c, "value"))))));
        }

        private XElement Video(string isrc)
        {
            return videos.FirstOrDefault(v => A(v, "isrc") == isrc);
        }

        private IEnumerable<XElement> VideosOf(XElement artist)
        {
            return videos.Where(v => A(v, "artist") == A(artist, "id"));
        }

        private IEnumerable<XElement> MainArtists(XElement video)
        {
            return artists.Where(a => A(a, "id") == A(video, "artist"));
        }

        private IEnumerable<XElement> FeaturedArtists(XElement video)
        {
            return artists.Where(a => A(a, "id") == A(video, "featured"));
        }

        private static string Thumbnail(XElement video)
        {
            return "img/video/" + A(video, "isrc") + ".jpg";
        }

        private static long Views(XElement video)
        {
            return (long)video.Attribute("views");
        }

        private static string A(XElement element, string name)
        {
            return (string)element.Attribute(name);
        }

        private static bool Flag(XElement element, string name)
        {
            return Bool(A(element, name));
        }

        private static bool Bool(string value)
        {
            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static bool Holds(string text, string part)
        {
            return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static IEnumerable<string> Split(string list)
        {
            return (list ?? string.Empty).Split(',').Where(s => s.Length > 0);
        }

        // ---- Ad network: a plain stand-in ----

        /// <summary>
        /// /ad/g/1 answers one inline VAST 2 ad whose URLs point back here; /ad/log lists the ad
        /// requests and the hits on every other /ad/ URL, which answers 200 and is counted.
        /// </summary>
        private XElement Ad(string path, string rawQuery, string baseUrl)
        {
            if (path == "/ad/g/1")
            {
                adRequests.Add(rawQuery);
                var values = rawQuery.TrimStart('?').Split('&', ';').Select(p => p.Split('=', 2))
                    .GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.First().Length > 1 ? Uri.UnescapeDataString(g.First()[1]) : "");
                var asked = string.Format("csid={0}&caid={1}", Uri.EscapeDataString(values.GetValueOrDefault("csid", "")),
                    Uri.EscapeDataString(values.GetValueOrDefault("caid", "")));
                var track = baseUrl + "/ad/track/";
                return new XElement("VAST", new XAttribute("version", "2.0"),
                    new XElement("Ad", new XAttribute("id", values.GetValueOrDefault("vprn", "0")),
                        new XElement("InLine",
                            new XElement("AdSystem", "TorvalioServer"),
                            new XElement("AdTitle", (values.ContainsKey("ptgt") ? "Tile ad for " : "Pre-roll ad for ") + values.GetValueOrDefault("csid", "")),
                            new XElement("Impression", track + "impression?" + asked),
                            new XElement("Creatives", new XElement("Creative", new XAttribute("sequence", 1),
                                new XElement("Linear",
                                    new XElement("Duration", "00:00:15"),
                                    new XElement("TrackingEvents", new[] { "start", "midpoint", "complete" }.Select(e =>
                                        new XElement("Tracking", new XAttribute("event", e), track + e + "?" + asked))),
                                    new XElement("VideoClicks",
                                        new XElement("ClickThrough", baseUrl + "/ad/landing?" + asked),
                                        new XElement("ClickTracking", track + "click?" + asked)),
                                    new XElement("MediaFiles",
                                        new XElement("MediaFile", new XAttribute("type", "video/mp4"), new XAttribute("delivery", "progressive"),
                                            new XAttribute("width", 1280), new XAttribute("height", 720), baseUrl + "/ad/media/video.mp4?" + asked),
                                        new XElement("MediaFile", new XAttribute("type", "image/jpeg"), new XAttribute("delivery", "progressive"),
                                            new XAttribute("width", 1280), new XAttribute("height", 720), baseUrl + "/ad/media/image.jpg?" + asked))))))));
            }
            if (path == "/ad/log")
            {
                return new XElement("log", adRequests.Select(r => new XElement("request", r)),
                    adHits.Select(h => new XElement("hit", new XAttribute("path", h.Key), h.Value)));
            }
            adHits[path] = adHits.GetValueOrDefault(path) + 1;
            return new XElement("Ok");
        }
    }
}
