/*
 * XML shape of a playlist with its videos, type, visibility and timestamps, extending
 * PlaylistEntity in the mobile-models namespace.
 */
using System;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(
       ElementName = "playlist",
       Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
    public class PlaylistEntityExtended : PlaylistEntity
    {
       /// <summary>
       /// Reads a "videos" wrapper whose "video" children each become a VideoModel.
       /// </summary>
       [
       XmlArray("videos"),
       XmlArrayItem(
          ElementName = "video",
          Type = typeof(VideoModel)
       )
       ]
       public VideoModel[] Videos { get; set; }

       [XmlElement(ElementName = "type")]
       public string PlaylistType { get; set; }

       [XmlElement(ElementName = "public")]
       public bool IsPublic { get; set; }

       /// <summary>
       /// The created_at text must be in xs:dateTime form, or XmlSerializer throws while
       /// deserializing.
       /// </summary>
       [XmlElement(ElementName = "created_at")]
       public DateTime DateCreated { get; set; }

       [XmlElement(ElementName = "modified_at")]
       public DateTime DateModified { get; set; }
    }
}
