using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Torvalio.XBOX.Common;

namespace Torvalio.XBOX.Data
{
    /// <summary>
    /// Exchanges a sign-in token for an API session token.
    /// </summary>
    public class AuthenticationRepository:AsyncDataRepository
    {
        public static string GetUserToken = "user/PARTNERNET/authenticate";

        /// <summary>
        /// The token goes in the Authorization header; no user token is sent because this call is
        /// what obtains one. The result's link state, session token and country code are handed to
        /// UserRepository before the callback runs.
        /// </summary>
        public static void AuthenticateToken(string samlToken, Action<TokenAuthEntity> callback)
        {
            var data = new AccountsApiQueryData
            {
                ApiMethod = GetUserToken,
                IsAuthenticationRequired = false,
                Headers = new[]
                {
                    new KeyValuePair<string, string>("Authorization", samlToken)
                }
            };

            BeginExecuteApiQuery<TokenAuthEntity>(result =>
            {
                if (result != null)
                {
                    UserRepository.IsAccountLinked = result.Authenticated;
                    UserRepository.SessionToken = result.SessionToken;
                    UserRepository.CountryCode = result.CountryCode;
                }
                callback(result);
            }, data);
        }
    }

    /// <summary>
    /// Result of authentication; the session token and country code are kept for later calls.
    /// </summary>
    [XmlRoot]
    public class TokenAuthEntity
    {
        [XmlElement]
        public bool Authenticated { get; set; }

        [XmlElement]
        public string SessionToken { get; set; }

        [XmlElement]
        public string Token { get; set; }

        [XmlElement]
        public string CountryCode { get; set; }
    }
}
