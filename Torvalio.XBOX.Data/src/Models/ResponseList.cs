using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    /// <summary>
    /// Generic list response; items are read under the XML type name of T.
    /// </summary>
    [XmlRoot(ElementName = "response", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models")]
    public class ResponseList<T> : ResponseBase
    {
        /// <summary>
        /// Each item element takes the XmlType name of T (show, playlist) in the mobile models
        /// namespace.
        /// </summary>
        [XmlArray(ElementName = "result", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models"), XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
        public List<T> Result { get; set; }

        /// <summary>
        /// Declares prefix "a" for the mobile models namespace when writing this object.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces(new[] { new System.Xml.XmlQualifiedName("a", "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models") });
    }
}
