/*
 * Describes one API request as a mutable object that repository methods fill in and pass to
 * BeginExecuteApiQuery, whose URL is built by GetUrl from a format template. The constructor sets
 * defaults that callers override through object initializers. AccountsApiQueryData swaps in a
 * second template and a GetUrl that fills only the method path.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torvalio.XBOX.Data
{
    public class ApiQueryData
    {
        /// <summary>
        /// Never null after construction, because the constructor sets an empty sequence; values
        /// are object so ints and bools can be passed.
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> QueryElements { get; set; }
        public IEnumerable<KeyValuePair<string, string>> Headers { get; set; }

        public string HttpMethod { get; set; }

        public bool IsAuthenticationRequired { get; set; }

        public string CountryCode { get; set; }

        public string UserToken { get; set; }

        public string ApiBaseUrlSecure { get; set; }

        public string ApiFormat { get; set; }

        public virtual string GetUrl()
        {
            // Placeholders are filled in order: version, method, format; with defaults and
            // ApiMethod "genre/list" the path ends "v1/genre/list.xml".
            return string.Format(ApiBaseUrlSecure, ApiVersion, ApiMethod, ApiFormat);
        }

        public string ApiMethod
        {
            get;
            set;
        }

        public int ApiVersion { get; set; }

        public bool NavigateToErrorOnException { get; set; }

        /// <summary>
        /// The template that each new request starts from.
        /// </summary>
        public static string ApiBaseUrlTemplate = "https://api.torvalio.example/mobile/v{0}/{1}.{2}";

        /// <summary>
        /// The template is copied here, so reassigning ApiBaseUrlTemplate later affects only
        /// instances created afterwards.
        /// </summary>
        public ApiQueryData()
        {
            ApiBaseUrlSecure = ApiBaseUrlTemplate;
            IsAuthenticationRequired = false;
            QueryElements = Enumerable.Empty<KeyValuePair<string, object>>();
            Headers = Enumerable.Empty<KeyValuePair<string, string>>();
            ApiVersion = 1;
            ApiFormat = "xml";
            HttpMethod = "GET";
            NavigateToErrorOnException = true;
        }
    }

   public class AccountsApiQueryData : ApiQueryData
   {
      /// <summary>
      /// The template that each new accounts request starts from.
      /// </summary>
      public static string AccountsBaseUrlTemplate = "https://accounts.torvalio.example/xbox/{0}";

      public AccountsApiQueryData()
      {
         // Runs after the base constructor, so it overwrites the general template the base just
         // assigned.
         ApiBaseUrlSecure = AccountsBaseUrlTemplate;
         IsAuthenticationRequired = false;
      }

      public override string GetUrl()
      {
         // Only placeholder {0} exists, so ApiVersion and ApiFormat are ignored; ApiMethod
         // "artist/list" becomes the template with "artist/list" appended after "xbox/".
         return string.Format(ApiBaseUrlSecure, ApiMethod);
      }
   }
}
