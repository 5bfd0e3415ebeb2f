/*
 * Requests ads over HTTP, parses the VAST XML reply and sends tracking requests for the chosen ad.
 * RequestAdPreRoll and RequestAdTile build a query URL from the network settings, Keys and slot
 * enums, then send it asynchronously. The callback parses the reply into adResponse, selects the
 * first ad and its first creative, and then raises OnAdReceived. Only after that do the Creative*
 * methods and RequestImpression have an ad to read, and the responses to their requests go to
 * OnRequestResponse. Cookies from all responses go into one static container shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using Torvalio.XBOX.Advertising.DataContracts;
using Torvalio.XBOX.Advertising.Enumerations;
using Torvalio.XBOX.Advertising.Extensions;

namespace Torvalio.XBOX.Advertising
{
    public class AdManagerEventArgs : EventArgs
    {
        public WebResponse Response { get; set; }
    }

    public class AdManager
    {
        #region Private Instance variables

        /// <summary>
        /// Shared by all instances; it gives each request a value from 10000 to 99999999 for the
        /// vprn parameter, since Next excludes the upper bound.
        /// </summary>
        private static readonly Random RandomGenerator = new Random();
        private const int RANDOM_LOW = 10000;
        private const int RANDOM_HIGH = 100000000;
        private const string USER_AGENT = "Xbox360";

        /// <summary>
        /// Copied into the public properties by LoadConfiguration; UrlAssembler appends "/ad/g/1"
        /// straight after Hostname.
        /// </summary>
        private const string PROD_Hostname = "http://PROD_NETWORK_HEX.v.fwmrm.net";
        private const string PROD_NetworkId = "PROD_NETWORK_ID";
        private const string PROD_AssetNetworkId = "PROD_NETWORK_ID";
        private const string PROD_SiteSectionNetworkId = "PROD_NETWORK_ID";
        private const string PROD_EnvironmentProfile = "PROD_NETWORK_ID:torvalio_xbox_video";
        private const string PROD_EnvironmentProfileTile = "PROD_NETWORK_ID:torvalio_xbox_tile";

        private const string TEST_Hostname = "http://TEST_NETWORK_HEX.v.fwmrm.net";
        private const string TEST_NetworkId = "TEST_NETWORK_ID";
        private const string TEST_AssetNetworkId = "TEST_NETWORK_ID";
        private const string TEST_SiteSectionNetworkId = "TEST_NETWORK_ID";
        private const string TEST_EnvironmentProfile = "TEST_NETWORK_ID:torvalio_xbox_video";
        private const string TEST_EnvironmentProfileTile = "TEST_NETWORK_ID:torvalio_xbox_tile";

        /// <summary>
        /// Static, so cookies that one AdManager receives are sent by all of them. It is null until
        /// the first response callback creates it, and requests sent before then each get a new,
        /// empty container.
        /// </summary>
        private static CookieContainer cookieContainer;
        /// <summary>
        /// Set once by the constructor and written into resp by UrlAssembler. The public
        /// ResponseType property is never read, so setting it changes no request.
        /// </summary>
        private readonly AdResponseType responseType;
        private VAST adResponse = null;
        /// <summary>
        /// Read by the Creative* methods and RequestImpression, and reset to null at the start of
        /// each ad callback.
        /// </summary>
        private Advertisement selectedAd = null;

        /// <summary>
        /// OnAdReceived fires once per ad request, on the web callback thread, whether or not the
        /// reply parsed.
        /// </summary>
        public delegate void AdReceivedHandler(AdManager sender, EventArgs e);
        public event AdReceivedHandler OnAdReceived;

        public delegate void RequestResponseHanlder(WebResponse response, EventArgs e);
        public event RequestResponseHanlder OnRequestResponse;

        #endregion Private Instance variables

        #region Public Instance Properties

        public string Hostname { get; set; }
        public string NetworkId { get; set; }
        public string AssetNetworkId { get; set; }
        public string SiteSectionNetworkId { get; set; }
        public string VideoAssetId { get; set; }
        public string SiteSectionId { get; set; }
        public AdResponseType ResponseType { get; set; }
        /// <summary>
        /// Each entry becomes keyN=value in the request URL, numbered from 1 in list order.
        /// </summary>
        public List<String> Keys { get; set; }
        public AdSlotType SlotType { get; set; }
        public string EnvironmentProfile { get; set; }
        public string EnvironmentProfileTile { get; set; }
        public AdSlotTimePosition SlotTimePosition { get; set; }
        public Exception Exception { get; set; }
        
        #endregion Public Instance Properties

        #region Constructors

        private void LoadConfiguration(AdvertisementNetwork advertisementNetwork)
        {
            switch (advertisementNetwork)
            {
                case AdvertisementNetwork.Test:
                    {
                        Hostname = TEST_Hostname;
                        NetworkId = TEST_NetworkId;
                        AssetNetworkId = TEST_AssetNetworkId;
                        SiteSectionNetworkId = TEST_SiteSectionNetworkId;
                        EnvironmentProfile = TEST_EnvironmentProfile;
                        EnvironmentProfileTile = TEST_EnvironmentProfileTile;
                        break;
                    }

                case AdvertisementNetwork.Production:
                default:
                    {
                        Hostname = PROD_Hostname;
                        NetworkId = PROD_NetworkId;
                        AssetNetworkId = PROD_AssetNetworkId;
                        SiteSectionNetworkId = PROD_SiteSectionNetworkId;
                        EnvironmentProfile = PROD_EnvironmentProfile;
                        EnvironmentProfileTile = PROD_EnvironmentProfileTile;
                        break;
                    }
            }
        }

        public AdManager(AdvertisementNetwork advertisementNetwork, AdResponseType responseType, AdSlotType slotType, AdSlotTimePosition slotTimePosition)
        {
            LoadConfiguration(advertisementNetwork);
            this.responseType = responseType;
            SlotType = slotType;
            SlotTimePosition = slotTimePosition;
            Keys = new List<string>();
            switch (responseType)
            {
                case AdResponseType.VAST2:
                    // The instance is discarded. Constructing an XmlSerializer for VAST makes the
                    // framework generate and cache its code now rather than on the first reply.
                    new XmlSerializer(typeof(VAST));
                    break;
            }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Returns at once, and the result arrives through OnAdReceived. The section name, such as
        /// xbox360_watch, becomes csid.
        /// </summary>
        public void RequestAdPreRoll(string videoAssetId, TorvalioSiteSections section)
        {
            RequestAd(videoAssetId, section.ToString(), RandomGenerator.Next(RANDOM_LOW, RANDOM_HIGH), false);
        }

        public void RequestAdTile(TorvalioSiteSections section)
        {
            RequestAd(string.Empty, section.ToString(), RandomGenerator.Next(RANDOM_LOW, RANDOM_HIGH), true);
        }

        private void RequestAd(string videoAssetId, string siteSectionId, int random, bool isTileAd)
        {
            var url = UrlAssembler(
                caid: videoAssetId,
                csid: siteSectionId,
                random: random,
                isTileAd: isTileAd);
            GetAdvertisementAsyncWebRequest(url);
        }

        /// <summary>
        /// Needs a selected creative whose Content has TrackingEvents. It sends nothing when no URL
        /// is listed for trackingEvent, since the lookup then returns an empty string.
        /// </summary>
        public void CreativeRequestTracking(AdTrackingEvent trackingEvent)
        {
            var url = selectedAd.SelectedCreative.GetTrackingEventUrl(trackingEvent);

            if (!string.IsNullOrEmpty(url))
            {
                TrackingAsyncWebRequest(url);
            }
        }

        /// <summary>
        /// The index is zero-based and expects a position of zero or more. With two creatives, 1
        /// selects the second, while 2 returns false and keeps the current choice.
        /// </summary>
        public bool SelectCreative(int position = 0)
        {
            if (selectedAd.Content.Creatives.CreativeItems.Count > position)
            {
                selectedAd.SelectedCreative = selectedAd.Content.Creatives.CreativeItems[position];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty when the creative is not Linear or lists no ClickThrough; a Linear creative must
        /// have VideoClicks.
        /// </summary>
        public string CreativeGetClickThroughUrl()
        {
            string url = string.Empty;
            if (selectedAd.SelectedCreative.Content is Linear)
            {
                var clickThrough = (selectedAd.SelectedCreative.Content as Linear).VideoClicks.ClickThroughItems.FirstOrDefault();
                if (clickThrough != null)
                {
                    url = clickThrough.Data;
                }
            }
            return url;
        }

        /// <summary>
        /// Requests the first ClickTracking URL of a Linear creative and returns true; otherwise it
        /// returns false without a request.
        /// </summary>
        public bool CreativeRequestVideoClickTracking()
        {
            string url = string.Empty;
            if (selectedAd.SelectedCreative.Content is Linear)
            {
                var clickThrough = (selectedAd.SelectedCreative.Content as Linear).VideoClicks.ClickTrackingItems.FirstOrDefault();
                if (clickThrough != null)
                {
                    url = clickThrough.Data;
                }
            }

            if (!string.IsNullOrEmpty(url))
            {
                TrackingAsyncWebRequest(url);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the creative media file url.
        /// </summary>
        /// <param name="mediaFileType">Type of the media file.</param>
        /// <returns></returns>
        public string CreativeGetMediaFileUrl(CreativeMediaFileType mediaFileType)
        {
            var mediaFileUrl = string.Empty;
            if (selectedAd.SelectedCreative.Content is Linear)
            {
                var mediaFileItems = (selectedAd.SelectedCreative.Content as Linear).MediaFileItems;

                MediaFile mediaFile = null;

                switch (mediaFileType)
                {
                    case CreativeMediaFileType.Video:
                        // A case-sensitive substring match on the type attribute that takes the
                        // first file in document order: "video/mp4" matches Video, and "image/png"
                        // matches Image.
                        mediaFile = mediaFileItems.FirstOrDefault(m => m.Type.Contains("video"));
                        break;

                    case CreativeMediaFileType.Image:
                        mediaFile = mediaFileItems.FirstOrDefault(m => m.Type.Contains("image"));
                        break;

                    default:
                        throw new ArgumentException("Media file type not supported");

                }

                if (mediaFile != null)
                {
                    mediaFileUrl = mediaFile.Data;
                }
            }

            return mediaFileUrl;
        }

        /// <summary>
        /// Needs the selected ad's content to carry an Impression element.
        /// </summary>
        public void RequestImpression()
        {
            string url = selectedAd.Content.Impression.Data;
            TrackingAsyncWebRequest(url);
        }

        /// <summary>
        /// Needs a parsed reply. It selects by zero-based index and then selects the ad's first
        /// creative, whose result is not checked. With no Ad elements or too few, it records the
        /// reason in Exception and leaves selectedAd as it was.
        /// </summary>
        public bool SelectAd(int position = 0)
        {
            if (adResponse.Ads != null && adResponse.Ads.Count > position)
            {
                selectedAd = adResponse.Ads[position];
                SelectCreative();
                return true;
            }
            else
            {
                Exception = new Exception(string.Format("No Ad in Response or No Ad in requested position: {0}", position));
            }
            return false;
        }

        /// <summary>
        /// False before any reply, and after a reply that failed before an ad was selected or that
        /// held no ad.
        /// </summary>
        public bool IsAdPresent()
        {
            if (selectedAd == null)
            {
                return false;
            }
            return true;
        }

        #endregion Public Instance Methods

        #region Private Instance Methods

        /// <summary>
        /// Keys ["sport", "hd"] give "key1=sport&amp;key2=hd"; ToArray runs the query once, so each
        /// key takes the next number. Enums format by name, so a tile URL ends
        /// "ptgt=a&amp;envp=...&amp;tpcl=PREROLL".
        /// </summary>
        private string UrlAssembler(string caid, string csid, int random, bool isTileAd)
        {
            string url;
            string cookieValue = string.Empty;

            if (Keys.Count > 0)
            {
                int ikey = 1;
                cookieValue = string.Join("&",
                              (from key in Keys
                               select string.Format("key{0}={1}", ikey++, key)).ToArray<string>());
            }

            string flag = string.Empty;

            // Only a Hostname that starts with the test host gets "&vdur=60"; a custom host set
            // later gets none.
            if (Hostname.StartsWith(TEST_Hostname))
            {
                flag = "&vdur=60";
            }

            // Both formats place the key pairs between ';' separators, which leaves ";;" when Keys
            // is empty. Tile URLs carry no caid and put the flag inside crtp.
            if (isTileAd)
            {

                url = string.Format("{0}/ad/g/1?nw={1}&asnw={2}&ssnw={3}&asid=g128073&csid={4}&vprn={5}&resp={6}&crtp=vast2-xv{7};{8};ptgt={9}&envp={10}&tpcl={11}", Hostname, NetworkId, AssetNetworkId, SiteSectionNetworkId, csid, random, responseType, flag, cookieValue, SlotType, EnvironmentProfileTile, SlotTimePosition);
            }
            else
            {
                url = string.Format("{0}/ad/g/1?nw={1}&asnw={2}&ssnw={3}&caid={4}&csid={5}&vprn={6}&resp={7}&flag={8}{9}&vdsp={10};{11};", Hostname, NetworkId, AssetNetworkId, SiteSectionNetworkId, caid, csid, random, responseType, "+sltp+exvt", flag, EnvironmentProfile, cookieValue);
            }

            return url;
        }

        /// <summary>
        /// RetrieveAdCallBack runs on a background thread when the reply arrives. The request rides
        /// along as state so the callback can call EndGetResponse.
        /// </summary>
        private void GetAdvertisementAsyncWebRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookieContainer ?? new CookieContainer();
            request.UserAgent = USER_AGENT;
            request.BeginGetResponse(new AsyncCallback(RetrieveAdCallBack), request);
        }
        private void TrackingAsyncWebRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookieContainer ?? new CookieContainer();
            request.UserAgent = USER_AGENT;
            request.BeginGetResponse(new AsyncCallback(ResponseCallBack), request);
        }
        private static bool VerifyWebResponse(HttpWebResponse webResponse)
        {
            return webResponse.StatusCode == HttpStatusCode.OK;
        }

        /// <summary>
        /// If EndGetResponse throws, as on an error status or a network failure, the outer catch
        /// ends the call and no event is raised.
        /// </summary>
        private void ResponseCallBack(IAsyncResult asyncResult)
        {
            try
            {
                var request = (HttpWebRequest)asyncResult.AsyncState;
                var webResponse = (HttpWebResponse)request.EndGetResponse(asyncResult);

                if (cookieContainer == null)
                {
                    // CompareExchange installs a container only if the field is still null, so
                    // racing callbacks keep one container and none of them replaces stored
                    // cookies.
                    Interlocked.CompareExchange(ref cookieContainer, new CookieContainer(), null);
                }

                try
                {
                        cookieContainer.Add(request.RequestUri, webResponse.Cookies);
                }
                catch
                {
                }

                RequestResponseReceived(new AdManagerEventArgs() { Response = webResponse });
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// selectedAd and Exception are cleared before the response is read, so a failed or empty
        /// response leaves IsAdPresent false and Exception tells only of this response. The
        /// finally block makes sure OnAdReceived fires even on failure, and callers should check
        /// Exception.
        /// </summary>
        private void RetrieveAdCallBack(IAsyncResult asyncResult)
        {
            try
            {
                Stream stream;
                selectedAd = null;
                Exception = null;
                var request = (HttpWebRequest)asyncResult.AsyncState;
                using var webResponse = (HttpWebResponse)request.EndGetResponse(asyncResult);
                if (cookieContainer == null)
                {
                    Interlocked.CompareExchange(ref cookieContainer, new CookieContainer(), null);
                }

                try
                {
                    cookieContainer.Add(request.RequestUri, webResponse.Cookies);
                }
                catch
                {
                }

                stream = webResponse.GetResponseStream();

                if (stream != null)
                {
                    var xserializer = new XmlSerializer(typeof(VAST));
                    // The reply needs a root VAST element with no namespace; other XML throws
                    // here, and the error lands in Exception.
                    adResponse = (VAST)xserializer.Deserialize(stream);
                    // A reply with no Ad elements throws nothing; SelectAd records that case in
                    // Exception.
                    SelectAd();
                }
            }
            catch (Exception e)
            {
                Exception = e;
            }
            finally
            {
                AdReceived(EventArgs.Empty);
            }
        }

        #endregion

        #region Events Methods

        protected virtual void AdReceived(EventArgs eventArgs)
        {
            if (OnAdReceived != null)
            {
                OnAdReceived(this, eventArgs);
            }
        }


        /// <summary>
        /// Raised on the web callback thread and passes the response through unchanged. With no
        /// subscriber to take it, the response is closed.
        /// </summary>
        protected void RequestResponseReceived(AdManagerEventArgs eventArgs)
        {
            if (OnRequestResponse != null)
            {
                OnRequestResponse(eventArgs.Response, eventArgs);
            }
            else
            {
                eventArgs.Response.Close();
            }

        }

        #endregion
    }
}
