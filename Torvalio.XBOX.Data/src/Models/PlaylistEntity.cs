/*
 * Playlist as served in list replies, carrying both a string playlist_id and an integer id, along
 * with title, owner, image and counts.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlType("playlist")]
    public class PlaylistEntity : BaseEntity
    {
        /// <summary>
        /// IsNullable false means a null PlaylistID is left out when written; Title, marked
        /// nullable, is written as a nil element instead.
        /// </summary>
        [XmlElement(ElementName = "playlist_id", IsNullable = false)]
        public string PlaylistID { get; set; }

        [XmlElement(ElementName = "id")]
        public int ID { get; set; }

        [XmlElement(ElementName = "title", IsNullable = true)]
        public string Title { get; set; }

        [XmlElement(ElementName = "description")]
        public string Description { get; set; }

        [XmlElement(ElementName = "username")]
        public string UserName { get; set; }

        [XmlElement(ElementName = "image_url")]
        public string ImageUrl { get; set; }

        [XmlElement(ElementName = "videocount")]
        public int VideoCount { get; set; }

        [XmlElement(ElementName = "favoritecount")]
        public long FavoriteCount { get; set; }
    }
}
