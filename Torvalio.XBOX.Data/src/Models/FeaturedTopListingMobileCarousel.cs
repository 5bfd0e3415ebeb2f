/*
 * Root model in the empty namespace whose Items element wraps a list of carousel entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(Namespace = "")]
    public class FeaturedTopListingMobileCarousel
    {
        [XmlArray(ElementName = "Items")]
        public List<MobileCarouselDataModel> Items { get; set; }
    }
}
