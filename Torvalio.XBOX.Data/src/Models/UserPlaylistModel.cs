/*
 * User playlist as returned by the accounts API, convertible into the PlaylistEntity shape used
 * elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Torvalio.XBOX.Common;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class UserPlaylistModel
    {
        public PlaylistEntity GetPlaylistEntity()
        {
            // Returns a PlaylistEntityExtended in which null Videos becomes an empty array and
            // null Description becomes an empty string, while Title and ImageUrl may stay null.
            // The integer ID stays 0, and VideoCount copies NumberOfVideos even if Videos holds
            // fewer items. UserId, the dates, VideoIsrcs and the public and active flags are not
            // carried over.
            return new PlaylistEntityExtended()
            {
                PlaylistID = Id,
                Videos = Videos!=null ? Videos.ToArray() : Enumerable.Empty<VideoModel>().ToArray(),
                Title = Title,
                Description = Description ?? string.Empty,
                ImageUrl = ImageFileName,
                VideoCount = NumberOfVideos,
            };
        }

        [XmlElement]
        public string UserId { get; set; }

        [XmlElement]
        public string Id { get; set; }

        [XmlElement]
        public DateTime CreationDate { get; set; }

        [XmlElement]
        public DateTime ModifiedDate { get; set; }

        [XmlElement]
        public string VideoIsrcs { get; set; }

        [XmlElement]
        public bool IsPublic { get; set; }

        [XmlElement]
        public bool IsActive { get; set; }

        [XmlElement]
        public string Title { get; set; }

        [XmlElement]
        public string Description { get; set; }

        [XmlElement]
        public string ImageFileName { get; set; }

        [XmlArray]
        public List<VideoModel> Videos { get; set; }

        [XmlElement]
        public int NumberOfVideos { get; set; }
    }
}
