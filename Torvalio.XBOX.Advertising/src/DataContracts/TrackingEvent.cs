/*
 * Maps a Tracking element: the event attribute is parsed by exact enum name and the URL is the
 * text. An unknown event name fails the whole parse.
 */
using System.Xml.Serialization;

using Torvalio.XBOX.Advertising.Enumerations;


namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class TrackingEvent
    {
        [XmlAttribute("event")]
        public AdTrackingEvent Event { get; set; }

        [XmlText]
        public string Data { get; set; }
    }   
}
