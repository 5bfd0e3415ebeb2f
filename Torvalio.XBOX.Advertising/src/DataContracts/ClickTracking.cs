/*
 * Maps a ClickTracking element; its text is the URL that CreativeRequestVideoClickTracking
 * requests for the first such element.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class ClickTracking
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
