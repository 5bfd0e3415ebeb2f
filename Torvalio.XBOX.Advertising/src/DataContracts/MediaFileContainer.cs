/*
 * Wraps a MediaFiles element whose MediaFile children fill MediaFileItems, the same mapping that
 * Linear uses.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class MediaFileContainer
    {
        [XmlArray("MediaFiles")]
        public List<MediaFile> MediaFileItems { get; set; }
    }
}
