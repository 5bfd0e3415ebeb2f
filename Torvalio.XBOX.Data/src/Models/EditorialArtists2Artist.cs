/*
 * Reads an XboxEditorial2ArtistArtist element in the data-contract models namespace, which holds
 * two artist identifier strings, ArtistID1 and ArtistID2.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "XboxEditorial2ArtistArtist", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Web.Common.Models")]
    public class EditorialArtists2Artist
    {
        [XmlElement(ElementName = "ArtistID1")]
        public string ArtistID1 { get; set; }

        [XmlElement(ElementName = "ArtistID2")]
        public string ArtistID2 { get; set; }
    }
}
