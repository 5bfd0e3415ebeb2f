/*
 * Key/value pair read from KeyValueOfstringstring in the serialization arrays namespace, so one
 * string-to-string dictionary entry maps onto one entity.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "KeyValueOfstringstring", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public class GenreEntity : BaseEntity
    {
        [XmlElement(ElementName = "Key")]
        public string Key { get; set; }

        [XmlElement(ElementName = "Value")]
        public string Value { get; set; }
    }
}
