/*
 * Core video record made of public fields, filled either by the XML serializer or in code, as
 * LookaheadVideoResult does.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class VideoModel : BaseEntity
    {
        [XmlElement]
        public string Isrc;

        [XmlElement]
        public string Title;

        [XmlElement]
        public string ThumbnailUrl;

        [XmlElement]
        public int DurationInSeconds;

        [XmlElement]
        public int VideoYear;

        [XmlElement]
        public long ViewCount;

        [XmlElement]
        public bool IsPremiere;

        [XmlElement]
        public bool IsExplicit;

        [XmlElement]
        public bool IsHD;

        /// <summary>
        /// Not read from XML, so it is null unless code sets it.
        /// </summary>
        [XmlIgnore]
        public string ArtistsLine;

        /// <summary>
        /// The artist and credit lists start empty, so a VideoModel built in code begins with
        /// non-null lists.
        /// </summary>
        [XmlArray]
        public List<ArtistModel> MainArtists = new List<ArtistModel>();

        [XmlArray]
        public List<ArtistModel> FeaturedArtists = new List<ArtistModel>();

        [XmlArray]
        public List<VideoCreditModel> Credits = new List<VideoCreditModel>();
    }
}
