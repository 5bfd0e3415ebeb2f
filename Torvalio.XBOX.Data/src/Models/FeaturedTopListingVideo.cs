/*
 * XML models for a list of videos, each read from a VideoIsrc element that carries a single Isrc
 * string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class FeaturedTopListingVideo
    {
        [XmlArray, XmlArrayItem(ElementName = "VideoIsrc", Type = typeof(VideoIsrc))]
        public List<VideoIsrc> Videos;
    }

    [XmlRoot]
    public class VideoIsrc
    {
        [XmlElement]
        public string Isrc;
    }
}
