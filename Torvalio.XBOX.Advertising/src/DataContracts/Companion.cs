/*
 * Companion creative content. Only its Tracking elements are mapped, and those are what
 * GetTrackingEventUrl reads.
 */
using System.Xml.Serialization;
using Torvalio.XBOX.Advertising.Enumerations;
using Torvalio.XBOX.Advertising.Interfaces;


namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class Companion : ICreativeType
    {
        [XmlElement]
        public TrackingEventContainer TrackingEvents { get; set; } 
    }
}
