/*
 * Maps TrackingEvents; each Tracking child becomes one item, which GetTrackingEventUrl searches in
 * order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class TrackingEventContainer
    {
        [XmlElement("Tracking")]
        public List<TrackingEvent> TrackingEventItems { get; set; }
    }
}
