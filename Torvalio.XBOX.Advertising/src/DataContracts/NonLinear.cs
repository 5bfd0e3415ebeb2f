/*
 * NonLinear creative content. Only its Tracking elements are mapped, so GetTrackingEventUrl works
 * for it as it does for Linear.
 */
using System.Xml.Serialization;

using Torvalio.XBOX.Advertising.Interfaces;
using Torvalio.XBOX.Advertising.Enumerations;


namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class NonLinear : ICreativeType
    {
        [XmlElement]
        public TrackingEventContainer TrackingEvents { get; set; } 
    }
}
