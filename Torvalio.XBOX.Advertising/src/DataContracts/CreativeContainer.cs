/*
 * Maps the Creatives element; each Creative child becomes one item, in order, with no extra
 * wrapper.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class CreativeContainer
    {
        [XmlElement("Creative")]
        public List<Creative> CreativeItems { get; set; }
    }
}
