/*
 * Video match in a lookahead reply, read from lowercase XML elements, which can turn itself into a
 * VideoModel for the rest of the app.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class LookaheadVideoResult : BaseLookaheadResult
    {
        public VideoModel GetVideoModel()
        {
            // The model's Title is the combined display title, not FilteredTitle. The artist lists
            // stay empty and only ArtistsLine carries the names, while duration, year and credits
            // keep their defaults.
            var video = new VideoModel();
            video.Isrc = ID;
            video.Title = Title;
            video.ThumbnailUrl = ThumbnailUrl;
            video.MainArtists = new List<ArtistModel>();
            video.FeaturedArtists = new List<ArtistModel>();
            video.ArtistsLine = ArtistNames;
            video.ViewCount = ViewCount;
            video.IsExplicit = IsExplicit;

            return video;
        }

        [XmlElement(ElementName = "isrc")]
        public string Isrc { get; set; }

        [XmlElement(ElementName = "img")]
        public string ThumbnailUrl { get; set; }

        [XmlElement(ElementName = "name")]
        public string FilteredTitle { get; set; }

        [XmlElement(ElementName = "url")]
        public string Url { get; set; }

        [XmlElement(ElementName = "artistName")]
        public string ArtistNames { get; set; }

        [XmlElement(ElementName = "viewCount")]
        public long ViewCount { get; set; }

        [XmlElement(ElementName = "isExplicit")]
        public bool IsExplicit { get; set; }

        public override string Title
        {
            get
            {
                // With name Song and artistName Band this yields Song by Band; a missing element
                // leaves its slot empty, as in Song by with nothing after it.
                return string.Format("{0} by {1}", FilteredTitle, ArtistNames);
            }
        }

        public override string EntityType
        {
            get
            {
                return "video";
            }
        }

        public override string ID
        {
            get 
            {
                // ID is the ISRC, so GetVideoModel copies it into VideoModel.Isrc.
                return Isrc;
            }
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
