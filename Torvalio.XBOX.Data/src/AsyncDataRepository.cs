/*
 * Base for the static repositories: a subclass fills an ApiQueryData and calls
 * BeginExecuteApiQuery. That method appends the query pairs to the URL and builds the headers in
 * order: the private key, the user token when authentication is required, the country code from
 * UserRepository when set, then the request's own headers. It passes the URI, callback, headers,
 * HTTP method and error-navigation flag to the request maker resolved from IoC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvalio.XBOX.Common;
using Torvalio.XBOX.Common.Network;
using Torvalio.XBOX.Data.Models;

namespace Torvalio.XBOX.Data
{
    public abstract class AsyncDataRepository
    {
        private const string ApiPrivateKey = "YOUR_API_PRIVATE_KEY";

        protected static void BeginExecuteApiQuery<T>(Action<T> responseCallback, ApiQueryData data) where T : class
        {
            var builder = new UriBuilder(data.GetUrl());
            if (data.QueryElements.Any())
            {
                foreach (var keyValue in data.QueryElements)
                {
                    // Only the value is escaped; Convert.ToString turns true into True and 10 into
                    // 10.
                    var pair = string.Format("{0}={1}", keyValue.Key, Uri.EscapeDataString(Convert.ToString(keyValue.Value)));
                    // The getter includes the leading question mark, so Substring(1) drops it
                    // before appending; with q=ab then fullItems=True the query becomes
                    // q=ab&fullItems=True.
                    if (builder.Query.Length > 1)
                    {
                        builder.Query = builder.Query.Substring(1) + "&" + pair;
                    }
                    else
                    {
                        builder.Query = pair;
                    }
                }
            }

            // Copies the shared static array, so per-call additions never change it.
            var headers = Headers.ToList();
            if (data.IsAuthenticationRequired)
            {
                headers.Add(new KeyValuePair<string, string>("X-TORVALIO-UserAuthorization", data.UserToken));
            }

            if (!string.IsNullOrEmpty(UserRepository.CountryCode))
            {
                headers.Add(new KeyValuePair<string, string>("country_code", UserRepository.CountryCode));
            }

            if (data.Headers.Any())
            {
                headers.AddRange(data.Headers);
            }
            IoC.Get<INetworkWebRequestMaker>().FetchUrlAndDeserializeTo(builder.Uri, responseCallback, headers, data.HttpMethod, data.NavigateToErrorOnException);
        }


        private static readonly KeyValuePair<string, string>[] Headers =
            new[]
		    {
                new KeyValuePair<string, string>(
			    "X-TORVALIO-Private-Key",
                ApiPrivateKey),
		    };

        public static bool UseSecure = true;
    }
}
