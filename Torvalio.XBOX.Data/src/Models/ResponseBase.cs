/*
 * Shared reply fields: a success flag, and error text read from the message element.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    public class ResponseBase
    {
        [XmlElement(ElementName = "success")]
        public bool Success { get; set; }

        [XmlElement(ElementName = "message")]
        public string Error { get; set; }
    }
}
