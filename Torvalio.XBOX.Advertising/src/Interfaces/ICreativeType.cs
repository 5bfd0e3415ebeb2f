/*
 * Declares a creative contract exposing one member, a tracking events container, marked as the
 * TrackingEvents XML element.
 */
using System.Xml.Serialization;
using System.Xml.Schema;


namespace Torvalio.XBOX.Advertising.Interfaces
{
    public interface ICreativeType
    {

        [XmlElement("TrackingEvents")]
        Advertising.DataContracts.TrackingEventContainer TrackingEvents { get; set; }

    }
}
