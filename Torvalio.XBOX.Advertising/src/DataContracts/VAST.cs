/*
 * Root of the parsed reply: a VAST element with no namespace whose Ad children fill Ads in order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Torvalio.XBOX.Advertising.Interfaces;


namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(ElementName = "VAST", Namespace = "")]
    public class VAST : IVASTResponse
    {
        [XmlElement("Ad")]
        public List<Advertisement> Ads { get; set; }
    }
}
