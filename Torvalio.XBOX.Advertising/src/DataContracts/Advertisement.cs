/*
 * Maps one VAST Ad element: its id and either an InLine or a Wrapper child. Both children are
 * stored in the single Content property, and Adtype records which one was read.
 */
using Torvalio.XBOX.Advertising.Enumerations;
using Torvalio.XBOX.Advertising.Interfaces;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRoot(Namespace = "")]
    public class Advertisement
    {
        [XmlIgnore]
        public AdType Adtype { get; set; }

        [XmlIgnore]
        public IAdvertisementType Content { get; set; }

        [XmlIgnore]
        public Creative SelectedCreative { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// The getter returns null when Content holds a wrapper, so serializing writes only the
        /// element that was read. Setting null still marks Adtype InLine.
        /// </summary>
        [XmlElement("InLine")]
        public AdvertisementInLine InLine
        { 
            get
            {
                return this.Content as AdvertisementInLine;
            }
            set
            {
                this.Content = value;
                this.Adtype = AdType.InLine;
            }
        }

        [XmlElement("Wrapper")]
        public AdvertisementWrapper Wrapper
        {
            get
            {
                return this.Content as AdvertisementWrapper;
            }
            set
            {
                this.Content = value;
                this.Adtype = AdType.Wrapper;
            }
        }
    }
}
