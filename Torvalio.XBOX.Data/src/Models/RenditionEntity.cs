/*
 * A rendition carries its url and name as XML attributes rather than child elements;
 * RenditionsResponse gathers them in a list under a renditions element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "rendition")]
    public class RenditionEntity : BaseEntity
    {
        [XmlAttribute(AttributeName = "url")]
        public string Url { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot]
    public class RenditionsResponse
    {
        [XmlArray(ElementName = "renditions")]
        public List<RenditionEntity> Renditions { get; set; }
    }
}
