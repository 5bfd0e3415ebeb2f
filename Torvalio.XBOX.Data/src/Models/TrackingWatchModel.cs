/*
 * XML record of one watched video, with the user, device, ISRC, optional video detail and
 * timestamps.
 */
using System;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class TrackingWatchModel
    {
        [XmlElement]
        public DateTime CreatedDate { get; set; }

        [XmlElement]
        public string Device { get; set; }

        [XmlElement]
        public string Isrc { get; set; }

        /// <summary>
        /// With IsNullable, a null Video is written as an element marked xsi:nil instead of being
        /// left out.
        /// </summary>
        [XmlElement(IsNullable  = true)]
        public VideoModel Video { get; set; }

        [XmlElement]
        public DateTime ModifiedDate { get; set; }

        [XmlElement]
        public string UserId { get; set; }
    }
}
