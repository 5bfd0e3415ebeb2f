/*
 * Sends HTTP requests asynchronously with HttpWebRequest. A fetch reads the response body as text,
 * deserializes it through the injected serializer, and passes the result to the caller's callback
 * from the completion callback, with no dispatch to the UI thread here. When a step fails before
 * the hand-off, the callback gets null instead. PutXmlToUrl writes the XML as the request body,
 * and only after that write does it request the response, which it reads and discards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Ninject;
using Torvalio.XBOX.Common.Helpers;
using Torvalio.XBOX.Common.Logging;
using Torvalio.XBOX.Common.Serialization;

namespace Torvalio.XBOX.Common.Network
{
    public class NetworkWebRequestMaker : INetworkWebRequestMaker
    {
        [Ninject.Inject]
        public ISerialization XmlSerialization { get; set; }

        public void FetchUrlAndDeserializeTo<T>(Uri url, Action<T> actionToInvokeWhenResultIsAvailable, string httpMethod = "GET", bool navigateToErrorPageOnWebException = true) where T : class
        {
            // Passes an empty header sequence rather than null; in both cases the header loop adds
            // nothing.
            FetchUrlAndDeserializeTo(url, actionToInvokeWhenResultIsAvailable, Enumerable.Empty<KeyValuePair<string, string>>(), httpMethod, navigateToErrorPageOnWebException);
        }

        public void FetchUrlAndDeserializeTo<T>(Uri url, Action<T> actionToInvokeWhenResultIsAvailable, IEnumerable<KeyValuePair<string,string>> headers, string httpMethod = "GET", bool navigateToErrorPageOnWebException = true) where T : class
        {
            // A Uri not marked user-escaped is rebuilt from AbsoluteUri, which holds its escaped
            // form.
            if (!url.UserEscaped)
            {
                url = new Uri(url.AbsoluteUri);
            }

            HttpWebRequest webRequest = WebRequest.CreateHttp(url);
            
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    Logger.Log(header.Key);
                    // The indexer replaces any earlier value under the same key, so a duplicated
                    // key keeps its last value. Only keys are logged.
                    webRequest.Headers[header.Key] = header.Value;
                }
            }
            Logger.Log("Url Requested: " + url);

            webRequest.Method = httpMethod;

            // Returns at once, and the lambda runs when the response arrives. The lambda captures
            // headers, so a lazily built sequence is enumerated again on failure.
            webRequest.BeginGetResponse(new AsyncCallback(asyncResult =>
            {
                var resultHandedOn = false;
                try
                {
                    using (var response = webRequest.EndGetResponse(asyncResult))
                    {
                        using (Stream backingStream = response.GetResponseStream())
                        {
                            var str = backingStream.ReadString();
                            // Deserialize returns null for text that is not valid XML for T, so
                            // the callback can also get null through the success path.
                            var item = XmlSerialization.Deserialize<T>(str);
                            // An exception thrown by the callback itself lands in the catch below,
                            // which logs it and does not call the callback again.
                            resultHandedOn = true;
                            actionToInvokeWhenResultIsAvailable(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Url Requested Failed: " + url + " using the following headers: ");

                    if (headers != null)
                    {
                        foreach(var header in headers){
                            Logger.Log("Header Key: " + header.Key);
                        }
                    }
                    Logger.Log(ex);

                    // On any failure before the result is handed on, the callback gets null;
                    // navigateToErrorPageOnWebException is not used anywhere in this method.
                    if (!resultHandedOn)
                    {
                        actionToInvokeWhenResultIsAvailable(default(T));
                    }
                }
            }), null);
        }

        /// <summary>
        /// Each failure in the write step or the response step is only logged and never reported to
        /// the caller.
        /// </summary>
        public void PutXmlToUrl(string xml, Uri url)
        {
            if (!url.UserEscaped)
            {
                url = new Uri(url.AbsoluteUri);
            }

            HttpWebRequest webRequest = WebRequest.CreateHttp(url);
            webRequest.Method = "PUT";

            webRequest.ContentType = "text/plain";

            webRequest.BeginGetRequestStream(requestResult =>
            {
                try
                {
                    using (Stream requestStream = webRequest.EndGetRequestStream(requestResult))
                    {
                        //Write the data to the stream.  
                        var bytes = Encoding.UTF8.GetBytes(xml);
                        // GetBytes emits no byte-order mark, so the body is the bare UTF-8 bytes
                        // of the string.
                        requestStream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Put Failed: " + url);
                    Logger.Log(ex);
                    // Returning here skips BeginGetResponse, so a failed write never waits for a
                    // response.
                    return;
                }
                
                // The response body is read and thrown away; no result reaches the caller, and a
                // failure is only logged.
                webRequest.BeginGetResponse(responseResult =>
                {
                    try
                    {
                        using (var response = (HttpWebResponse)webRequest.EndGetResponse(responseResult))
                        {
                            using (Stream responseStream = response.GetResponseStream())
                            {
                                using (StreamReader sr = new StreamReader(responseStream))
                                {
                                    // Reads the body to the end before the using blocks dispose
                                    // the reader, stream and response.
                                    sr.ReadToEnd();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Put Failed: " + url);
                        Logger.Log(ex);
                    }
                }, null);
            }, null);
        }
    }
}
