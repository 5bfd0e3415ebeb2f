/*
 * XML shape of one artist, with public fields serialized under elements named after the fields;
 * LookaheadArtistResult can build one from a search result.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
   [XmlRoot]
   public class ArtistModel : BaseEntity
   {
      [XmlElement]
      public string ID;

      [XmlElement]
      public string Name;

      [XmlElement]
      public string MainImageUrl;

      [XmlElement]
      public string UrlSafeName;

      [XmlElement]
      public bool IsOnTour;

      [XmlElement]
      public long FavoriteCount;

      [XmlElement]
      public long VideoCount;
   }
}
