/*
 * Maps VideoClicks. Each ClickThrough, ClickTracking and CustomClick child lands in its own list
 * in document order, and AdManager uses the first item of the first two lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class VideoClicks
    {
        [XmlElement("ClickThrough")]
        public List<ClickThrough> ClickThroughItems { get; set; }

        [XmlElement("ClickTracking")]  
        public List<ClickTracking> ClickTrackingItems { get; set; }

        [XmlElement("CustomClick")]  
        public List<CustomClick> CustomClickItems { get; set; }
    }   
}
