/*
 * Maps one MediaFile: the attributes describe the file, and the element text is its URL. Numeric
 * and boolean attributes that are missing stay 0 or false, while malformed values make the whole
 * reply fail to parse.
 */
using System;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class MediaFile
    {
        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }

        /// <summary>
        /// AdManager matches this against "video" or "image".
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("delivery")]
        public string Delivery { get; set; }

        [XmlAttribute("bitrate")]
        public int Bitrate { get; set; }

        [XmlAttribute("scalable")]
        public bool Scalable { get; set; }

        [XmlAttribute("maintainAspectRatio")]
        public bool MaintainAspectRatio { get; set; }

        [XmlAttribute("apiFramework")]
        public string ApiFramework { get; set; }

        [XmlText]
        public string Data { get; set; }
    }
}
