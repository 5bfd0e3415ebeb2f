using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    /// <summary>
    /// A paged result; Offset and Max give the page position.
    /// </summary>
    [XmlRoot]
    [XmlInclude(typeof(VideoModel))]
    [XmlInclude(typeof(ArtistModel))]
    public class ResponsePageableList<T>
    {
        [XmlElement]
        public int Offset;

        [XmlElement]
        public int Max;

        /// <summary>
        /// Items may be videos, user playlists or artists, each element named after T.
        /// </summary>
        [XmlArray]
        public List<T> Result { get; set; }
    }
}
