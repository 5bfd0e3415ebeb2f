/*
 * XML shapes for start-watching suggestions: a collection of seeds, each with display text, a
 * thumbnail, a value and an entity type, plus enums for entity, metadata and mobile action kinds.
 * FeaturedRepository.GetStartWatching requests the collection.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
   [XmlRoot(
   ElementName = "StartWatchingCollection",
   Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Web.Common.Models")]
   public class StartWatchingCollection
   {
      /// <summary>
      /// With no name given, the wrapper element is "Seeds" and each item is read as a
      /// "RecommendationSeed" element.
      /// </summary>
      [XmlArray]
      public List<RecommendationSeed> Seeds { get; set; }
   }

   [XmlRoot(
   ElementName = "RecommendationSeed",
   Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Web.Common.Models")]
   public class RecommendationSeed
   {
      [XmlElement]
      public string ThumbnailUrl { get; set; }

      [XmlElement]
      public string DisplayText { get; set; }

      [XmlElement]
      public string SeedValue { get; set; }

      /// <summary>
      /// XmlSerializer matches the element text against enum names, such as "Artist"; text matching
      /// no name throws.
      /// </summary>
      [XmlElement]
      public EntityTypes SeedType { get; set; }
   }

   /// <summary>
   /// Values are implicit, so Video is 0 and Playlist is 4; reordering the names changes their
   /// numbers.
   /// </summary>
   public enum EntityTypes
   {
      Video,
      Artist,
      Show,
      Genre,
      Playlist
   }

   /// <summary>
   /// Explicit values fix each name to its number, so casts from stored integers keep their meaning
   /// when names are added or reordered.
   /// </summary>
   public enum MetadataKeyTypes
   {
       None = 0,
       Producer = 1,
       Director = 2,
       Composer = 3,
       Performer = 4,
       AudioISRC = 5,
       Genre = 6,
       Label = 7,
       Editor = 8,
       Album = 9,
       UpcCode = 10,
       TimePeriod = 11,
       Copyright = 12,
       Keyword = 13,
       VideoShotLocation = 14,
       SubGenre = 15,
       VideoSource = 16,
       VideoUpc = 17,
       Song = 18,
       Alias = 19,
       DateOfBirth = 20,
       BirthCity = 21,
       BirthName = 22,
       Origin = 23,
       Credit = 24,
       ArtistTwitterUsername = 25,
       SEMKeywords = 26,
       RepertoireOwner = 27,
       ReportingISRC = 28,
       VideoVersionTitle = 29,
       HDQuality = 30,
       RelatedArtist = 31,
       AssociatedArtist = 32,
       OriginalSet = 33
   }

   /// <summary>
   /// None is 0, so a default or zero-initialized value means no action.
   /// </summary>
   public enum MobileActionType
   {
      None = 0,
      GoToHomeScreen = 1,
      GoToVideo = 2,
      GoToArtist = 3,
      GoToPlaylist = 4
   }
}
