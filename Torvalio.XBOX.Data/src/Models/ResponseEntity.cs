/*
 * Generic response envelope whose "result" element, in the same namespace as the root, is
 * deserialized as T.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(
       ElementName = "response",
       Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models")]
    public class ResponseEntity<T> : ResponseBase
    {
       [XmlElement(
          ElementName = "result",
          Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models")
       ]
       public T Result { get; set; }
    }
}
