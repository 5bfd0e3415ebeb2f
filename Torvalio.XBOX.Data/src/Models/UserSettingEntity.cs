/*
 * User settings read from a result root in the mobile models namespace, with AutoPlay and
 * ShareMyViewing children in no namespace.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "result", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
    public class UserSettingEntity : BaseEntity
    {
        [XmlElement(ElementName = "AutoPlay", Namespace = "")]
        public bool AutoPlay { get; set; }

        [XmlElement(ElementName = "ShareMyViewing", Namespace = "")]
        public ShareMyViewing ShareViewing { get; set; }

        [XmlIgnore]
        public bool TrackHistory
        {
            get
            {
                // Always true whatever the reply says; the serializer ignores this property.
                return true;
            }
        }
    }
}
