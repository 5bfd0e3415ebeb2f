/*
 * Maps the Impression element; its text is the URL that RequestImpression sends a request to.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class Impression
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlText]
        public string Data { get; set; }
    }
}
