/*
 * XML shape of a show in the mobile-models namespace, read from lowercase element names.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(
       ElementName = "show",
       Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Mobile.Models")]
    [XmlType("show")]
    public class ShowEntity : BaseEntity
    {
       /// <summary>
       /// The id text must be an integer, or deserialization throws.
       /// </summary>
       [XmlElement(ElementName = "id")]
       public int ID { get; set; }

       [XmlElement(ElementName = "name")]
       public string Name { get; set; }

       [XmlElement(ElementName = "description")]
       public string Description { get; set; }

       [XmlElement(ElementName = "about")]
       public string About { get; set; }

       [XmlElement(ElementName = "image_url")]
       public string ImageUrl { get; set; }
    }
}
