/*
 * Linear creative content: duration text, tracking events, click URLs and the media files that
 * AdManager reads.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Torvalio.XBOX.Advertising.Interfaces;


namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class Linear : ICreativeType
    {
        [XmlElement]
        public string Duration { get; set; }

        [XmlElement]
        public TrackingEventContainer TrackingEvents { get; set; }

        [XmlElement]
        public VideoClicks VideoClicks { get; set; }

        /// <summary>
        /// Expects a MediaFiles element that holds MediaFile children. AdParameter is never filled
        /// from XML.
        /// </summary>
        [XmlArray("MediaFiles")]
        public List<MediaFile> MediaFileItems { get; set; }

        [XmlIgnore]
        public string AdParameter { get; set; }
    }
}
