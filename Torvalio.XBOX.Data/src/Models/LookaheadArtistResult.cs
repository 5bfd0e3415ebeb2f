/*
 * Maps a lookahead artist result from lowercase XML elements and exposes it through the title,
 * type and ID members that BaseLookaheadResult declares.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
   [XmlRoot]
   public class LookaheadArtistResult : BaseLookaheadResult
   {
      [XmlElement(ElementName = "id")]
      public string ArtistID { get; set; }

      [XmlElement(ElementName = "name")]
      public string FilteredName { get; set; }

      [XmlElement(ElementName = "img")]
      public string ThumbnailUrl { get; set; }

      [XmlElement(ElementName = "urlKey")]
      public string SafeName { get; set; }

      [XmlElement(ElementName = "url")]
      public string Url { get; set; }

      [XmlElement(ElementName = "numOfVideos")]
      public int NumberOfVideos { get; set; }

      /// <summary>
      /// ID on the right of the initializer is the overridden property returning ArtistID; IsOnTour
      /// and FavoriteCount keep their defaults of false and 0.
      /// </summary>
      public ArtistModel GetArtistModel()
      {
         return new ArtistModel
         {
            ID = ID,
            Name = FilteredName,
            MainImageUrl = ThumbnailUrl,
            UrlSafeName = SafeName,
            VideoCount = NumberOfVideos,
         };
      }


      /// <summary>
      /// Read-only, so serialization does not write it; it mirrors FilteredName.
      /// </summary>
      public override string Title
      {
         get { return FilteredName; }

      }

      public override string EntityType
      {
         get
         {
            return "artist";
         }
      }

      public override string ID
      {
         get
         {
            return ArtistID;
         }
      }

      /// <summary>
      /// Returns null when the name element was absent, because Title returns FilteredName.
      /// </summary>
      public override string ToString()
      {
         return Title;
      }
   }
}
