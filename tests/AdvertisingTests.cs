/*
 * Drives an AdManager against the shared test server and checks both what it parses from ad
 * responses and which requests reach the server. Each test starts an asynchronous call and then
 * blocks on an event the manager raises: Receive waits for OnAdReceived, and Track waits for
 * OnRequestResponse. Afterwards the server's /ad/log endpoint is read as XML. Its request elements
 * record query strings and its hit elements count calls per path, so tests compare counts taken
 * before and after a call.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Xml.Linq;
using Torvalio.XBOX.Advertising;
using Torvalio.XBOX.Advertising.Enumerations;
using Xunit;

namespace Torvalio.XBOX.Tests
{
    [Collection("Server")]
    public class AdvertisingTests
    {
        private readonly ServerFixture server;
        /// <summary>
        /// xUnit builds one class instance per test, so every test gets a fresh manager with no ad,
        /// keys or exception left from another test.
        /// </summary>
        private readonly AdManager ads = new AdManager(AdvertisementNetwork.Production, AdResponseType.VAST2, AdSlotType.a, AdSlotTimePosition.PREROLL);

        public AdvertisingTests(ServerFixture server)
        {
            this.server = server;
            // Every request the manager makes goes to the fixture instead of its built-in host.
            ads.Hostname = server.BaseUrl;
        }

        private void Receive(Action request)
        {
            // The handler is attached before the request starts, so an event raised on another
            // thread before Wait begins still opens the gate. The 10 second timeout fails the test
            // instead of hanging it.
            var received = new ManualResetEventSlim();
            ads.OnAdReceived += (sender, e) => received.Set();
            request();
            Assert.True(received.Wait(10000));
        }

        private XElement Log()
        {
            using (var client = new HttpClient())
            {
                // Blocks on Result because the tests run synchronously. Each call returns the
                // whole log, so callers pick the last request element or a per-path count.
                return XElement.Parse(client.GetStringAsync(server.BaseUrl + "/ad/log").Result);
            }
        }

        private int Hits(string path)
        {
            // Each hit element carries a path attribute and holds its count as text.
            // SingleOrDefault gives 0 for a path never hit and throws if the path appears twice.
            return Log().Elements("hit").Where(h => (string)h.Attribute("path") == path).Select(h => (int)h).SingleOrDefault();
        }

        /// <summary>
        /// Sends one tracking request and waits for the response event it raises.
        /// </summary>
        private HttpStatusCode Track(Action send)
        {
            var responded = new ManualResetEventSlim();
            HttpStatusCode status = 0;
            AdManager.RequestResponseHanlder handler = (response, e) =>
            {
                // The response is cast to HttpWebResponse to read its status code. If the event
                // never fires, status stays 0, but the Assert on the wait fails first.
                status = ((HttpWebResponse)response).StatusCode;
                responded.Set();
            };
            ads.OnRequestResponse += handler;
            send();
            Assert.True(responded.Wait(10000));
            // Detached so a later Track in the same test does not also set this released gate or
            // overwrite this status.
            ads.OnRequestResponse -= handler;
            return status;
        }

        [Fact]
        public void PreRollAd()
        {
            Receive(() => ads.RequestAdPreRoll("asset42", TorvalioSiteSections.xbox360_watch));

            Assert.True(ads.IsAdPresent());
            // For asset42 in xbox360_watch, both media URLs must be on the fixture host and carry
            // ?csid=xbox360_watch&caid=asset42.
            Assert.Equal(server.BaseUrl + "/ad/media/video.mp4?csid=xbox360_watch&caid=asset42", ads.CreativeGetMediaFileUrl(CreativeMediaFileType.Video));
            Assert.Equal(server.BaseUrl + "/ad/media/image.jpg?csid=xbox360_watch&caid=asset42", ads.CreativeGetMediaFileUrl(CreativeMediaFileType.Image));
            Assert.StartsWith(server.BaseUrl + "/ad/landing?", ads.CreativeGetClickThroughUrl());
        }

        [Fact]
        public void FailedRequestClearsTheAdAndALaterSuccessClearsTheError()
        {
            Receive(() => ads.RequestAdPreRoll("asset41", TorvalioSiteSections.xbox360_watch));
            // Nothing listens on a freshly found free port, so the next request fails at
            // connection. OnAdReceived must still fire for Receive to return.
            ads.Hostname = "http://127.0.0.1:" + Wait.FreePort();
            Receive(() => ads.RequestAdPreRoll("asset42", TorvalioSiteSections.xbox360_watch));

            // The failure must drop the ad kept from asset41 and store the WebException. The next
            // success must clear both again.
            Assert.False(ads.IsAdPresent());
            Assert.IsType<WebException>(ads.Exception);

            ads.Hostname = server.BaseUrl;
            Receive(() => ads.RequestAdPreRoll("asset43", TorvalioSiteSections.xbox360_watch));
            Assert.True(ads.IsAdPresent());
            Assert.Null(ads.Exception);
        }

        [Fact]
        public void TileAdAsksForTheTileSlot()
        {
            Receive(() => ads.RequestAdTile(TorvalioSiteSections.xbox360_main));

            Assert.True(ads.IsAdPresent());
            var request = (string)Log().Elements("request").Last();
            Assert.Contains("csid=xbox360_main", request);
            // The slot type a and the PREROLL position given to the constructor must appear as
            // ptgt and tpcl in the tile request.
            Assert.Contains("ptgt=a&envp=PROD_NETWORK_ID:torvalio_xbox_tile&tpcl=PREROLL", request);
        }

        [Fact]
        public void ImpressionAndTrackingReachTheServer()
        {
            Receive(() => ads.RequestAdPreRoll("asset7", TorvalioSiteSections.xbox360_watch));
            // The server is shared, so earlier tests may already have hit these paths. Only the
            // increase is checked.
            var impressions = Hits("/ad/track/impression");
            var starts = Hits("/ad/track/start");

            Assert.Equal(HttpStatusCode.OK, Track(ads.RequestImpression));
            Assert.Equal(HttpStatusCode.OK, Track(() => ads.CreativeRequestTracking(AdTrackingEvent.start)));
            Assert.Equal(impressions + 1, Hits("/ad/track/impression"));
            Assert.Equal(starts + 1, Hits("/ad/track/start"));
        }

        [Fact]
        public void VideoClickTrackingReachesTheServer()
        {
            Receive(() => ads.RequestAdPreRoll("asset8", TorvalioSiteSections.xbox360_watch));
            var clicks = Hits("/ad/track/click");

            var sent = false;
            // The lambda records the method's bool result while Track waits for the response
            // event.
            Assert.Equal(HttpStatusCode.OK, Track(() => sent = ads.CreativeRequestVideoClickTracking()));
            Assert.True(sent);
            Assert.Equal(clicks + 1, Hits("/ad/track/click"));
        }

        [Fact]
        public void SelectAdPastTheLastAdFails()
        {
            Receive(() => ads.RequestAdPreRoll("asset9", TorvalioSiteSections.xbox360_watch));

            // The response holds a single ad, so position 1 is past the end. The failure comes
            // back as false with a message in Exception instead of being thrown.
            Assert.False(ads.SelectAd(1));
            Assert.Contains("position: 1", ads.Exception.Message);
        }

        [Fact]
        public void KeysArriveNumbered()
        {
            ads.Keys.Add("pop");
            ads.Keys.Add("nova");
            Receive(() => ads.RequestAdPreRoll("asset10", TorvalioSiteSections.xbox360_watch));

            // Keys go out in insertion order, numbered from 1, inside the trailing
            // semicolon-delimited segment of the request.
            Assert.EndsWith(";key1=pop&key2=nova;", (string)Log().Elements("request").Last());
        }
    }
}
