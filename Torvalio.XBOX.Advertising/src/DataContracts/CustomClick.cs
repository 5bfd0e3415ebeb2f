/*
 * Maps a CustomClick element: an optional id attribute and the URL as element text.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class CustomClick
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
