/*
 * XML record of one search query made by a user on a device, with creation and modification times.
 */
using System;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class TrackingSearchModel
    {
        [XmlElement]
        public string UserId { get; set; }

        [XmlElement]
        public DateTime CreatedDate { get; set; }

        [XmlElement]
        public DateTime ModifiedDate { get; set; }

        [XmlElement]
        public string Device { get; set; }

        [XmlElement]
        public string Query { get; set; }
    }
}
