/*
 * Declares the contract for an advertisement entry, pairing each member with the XML attribute or
 * element name it is marked to map to.
 */
using System.Xml.Serialization;
using System.Xml.Schema;


namespace Torvalio.XBOX.Advertising.Interfaces
{
    public interface IAdvertisementType
    {

        /// <summary>
        /// AdSystem is the only member marked as an XML attribute; the other members are marked as
        /// child elements.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("AdSystem")]
        string AdSystem { get; set; }
        
        [XmlElement("Error")]
        string Error { get; set; }

        [XmlElement("Impression")]
        Advertising.DataContracts.Impression Impression { get; set; }

        [XmlElement("Creatives")]
        Advertising.DataContracts.CreativeContainer Creatives { get; set; }


    }

}
