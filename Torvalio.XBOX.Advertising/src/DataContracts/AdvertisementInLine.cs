/*
 * Holds the InLine body of an ad: text fields, the impression URL and the creative list that
 * AdManager selects from.
 */
using Torvalio.XBOX.Advertising.Interfaces;
using System.Xml.Serialization;


namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class AdvertisementInLine : IAdvertisementType
    {
        [XmlElement]
        public string AdSystem { get; set; }

        [XmlElement]
        public string AdTitle { get; set; }

        [XmlElement]
        public Impression Impression { get; set; }

        /// <summary>
        /// Wraps the Creative elements, which AdManager reads from CreativeItems by index.
        /// </summary>
        [XmlElement]
        public CreativeContainer Creatives { get; set; }

        [XmlElement]
        public string Description { get; set; }

        [XmlElement]
        public string Survey { get; set; }

        [XmlElement]
        public string Error { get; set; }
    }
}
