/*
 * Holds the Shared flag, which UserSettingEntity nests under its ShareMyViewing element.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "ShareMyViewing", Namespace = "")]
    public class ShareMyViewing
    {
        [XmlElement(ElementName = "Shared")]
        public bool Shared { get; set; }
    }
}
