/*
 * Holds the Wrapper body of an ad, which names a VAST URL in VASTAdTagURI and may carry its own
 * impression and creatives.
 */
using System.Xml.Serialization;

using Torvalio.XBOX.Advertising.Interfaces;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class AdvertisementWrapper : IAdvertisementType
    {
        [XmlElement]
        public string VASTAdTagURI { get; set; }

        [XmlElement]
        public string AdSystem { get; set; }

        [XmlElement]
        public string Error { get; set; }

        [XmlElement]
        public Impression Impression { get; set; }

        [XmlElement]
        public CreativeContainer Creatives { get; set; }


    }
}
