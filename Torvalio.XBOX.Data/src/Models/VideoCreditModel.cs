/*
 * One credit line of a video: a metadata key read by enum name plus its value, with Key giving a
 * readable label for display.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class VideoCreditModel
    {
        /// <summary>
        /// Credit is a public field, so the serializer maps the element text to a MetadataKeyTypes
        /// member by name.
        /// </summary>
        [XmlElement]
        public MetadataKeyTypes Credit;

        [XmlElement]
        public string Value { get; set; }

        [XmlIgnore]
        public string Key
        {
            get
            {
                // Listed members get spaced labels, so BirthCity becomes Birth City and HDQuality
                // becomes HD Quality. Any other member falls through to its enum name unchanged
                // and shows as its identifier until a case is added for it.
                switch (Credit)
                {
                    case MetadataKeyTypes.UpcCode: return "Upc Code";
                    case MetadataKeyTypes.TimePeriod: return "Time Period";
                    case MetadataKeyTypes.VideoShotLocation: return "Video Shot Location";
                    case MetadataKeyTypes.SubGenre: return "Sub Genre";
                    case MetadataKeyTypes.VideoSource: return "Video Source";
                    case MetadataKeyTypes.VideoUpc: return "Video Upc";
                    case MetadataKeyTypes.DateOfBirth: return "Date of Birth";
                    case MetadataKeyTypes.BirthCity: return "Birth City";
                    case MetadataKeyTypes.BirthName: return "Birth Name";
                    case MetadataKeyTypes.ArtistTwitterUsername: return "Artist Twitter Username";
                    case MetadataKeyTypes.RepertoireOwner: return "Repertoire Owner";
                    case MetadataKeyTypes.VideoVersionTitle: return "Video Version Title";
                    case MetadataKeyTypes.HDQuality: return "HD Quality";
                    case MetadataKeyTypes.RelatedArtist: return "Related Artist";
                    case MetadataKeyTypes.AssociatedArtist: return "Associated Artist";
                    case MetadataKeyTypes.OriginalSet: return "Original Set";
                    default: return Credit.ToString();
                }
            }
        }
    }
}
