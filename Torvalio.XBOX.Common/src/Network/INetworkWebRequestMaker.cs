/*
 * Contract for fetching a URL and handing the deserialized body to a callback, with optional
 * headers and HTTP method, and for sending XML with a PUT.
 */
using System;
using System.Collections.Generic;

namespace Torvalio.XBOX.Common.Network
{
    public interface INetworkWebRequestMaker
    {
        void FetchUrlAndDeserializeTo<T>(Uri url, Action<T> actionToInvokeWhenResultIsAvailable, string httpMethod = "GET", bool navigateToErrorPageOnWebException = true) where T : class;

        void FetchUrlAndDeserializeTo<T>(Uri url, Action<T> actionToInvokeWhenResultIsAvailable, IEnumerable<KeyValuePair<string, string>> headers, string httpMethod = "GET", bool navigateToErrorPageOnWebException = true) where T : class;

        void PutXmlToUrl(string xml, Uri url);
    }
}
