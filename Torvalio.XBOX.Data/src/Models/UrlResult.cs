/*
 * Share-link response: a success flag, message and status code, plus a result holding a web URL
 * and a short URL.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
   [XmlRoot(
      ElementName = "response",
      Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models"
      )]
   public class UrlResult
   {
      [XmlElement(ElementName = "success")]
      public bool success { get; set; }

      [XmlElement(ElementName = "message")]
      public string message { get; set; }

      [XmlElement(ElementName = "status_code")]
      public int status_code { get; set; }

      /// <summary>
      /// The XmlRoot on Result applies only when Result is the root; here it is read as this child
      /// "result" element.
      /// </summary>
      [XmlElement(ElementName = "result")]
      public Result result { get; set; }
   }

   [XmlRoot(
      ElementName = "result",
      Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
   public class Result
   {
      [XmlElement(ElementName = "web_url")]
      public string web_url { get; set; }

      [XmlElement(ElementName = "short_url")]
      public string short_url { get; set; }
   }
}
