/*
 * Root of a lookahead reply, read from JsonLookaheadResult in the data-contract models namespace.
 * Artist and video matches arrive as two arrays whose items use the JsonLookaheadArtistResult and
 * JsonLookaheadVideoResult element names.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "JsonLookaheadResult", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Web.Common.Models")]
    public class LookaheadResult
    {
        [XmlArray, XmlArrayItem(ElementName = "JsonLookaheadArtistResult", Type=typeof(LookaheadArtistResult))]
        public LookaheadArtistResult[] Artists { get; set; }

        [XmlArray, XmlArrayItem(ElementName = "JsonLookaheadVideoResult", Type = typeof(LookaheadVideoResult))]
        public LookaheadVideoResult[] Videos { get; set; }
    }
}
