/*
 * One carousel entry with no XML namespace: two text lines, standard and wide image URLs, a target
 * id with the action type for it, and a live-stream flag.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(Namespace = "")]
    public class MobileCarouselDataModel
    {
        [XmlElement]
        public string PrimaryText { get; set; }

        [XmlElement]
        public string SecondaryText { get; set; }

        [XmlElement]
        public string ImageUrl { get; set; }

        [XmlElement]
        public string ImageWideUrl { get; set; }

        [XmlElement]
        public string ActionTargetId { get; set; }

        [XmlElement]
        public MobileActionType ActionType { get; set; }

        [XmlElement]
        public bool IsLiveStream { get; set; }
    }
}
