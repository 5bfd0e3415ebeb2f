using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    /// <summary>
    /// Generic list response; T must be one of the item types mapped below, or items are not read.
    /// </summary>
    [XmlRoot(ElementName = "response", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models")]
    public class ResponseList<T> : ResponseBase
    {
        /// <summary>
        /// The element name picks the item type: show, playlist or rendition, each in its own
        /// namespace.
        /// </summary>
        [XmlArray(ElementName = "result", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models"), XmlArrayItem(ElementName = "show", Type = typeof(ShowEntity), Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
        [XmlArrayItem(ElementName = "playlist", Type = typeof(PlaylistEntity), Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
        [XmlArrayItem(ElementName = "rendition", Type = typeof(RenditionEntity), Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models")]
        public List<T> Result { get; set; }

        /// <summary>
        /// Declares prefix "a" for the mobile models namespace when writing this object.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces(new[] { new System.Xml.XmlQualifiedName("a", "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models") });
    }
}
