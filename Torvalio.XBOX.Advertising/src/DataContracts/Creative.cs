/*
 * Maps one Creative element. Its Linear, NonLinearAds or CompanionAds child is stored in the
 * single Content property, and Creativetype records which one; AdManager and GetTrackingEventUrl
 * work through Content.
 */
using Torvalio.XBOX.Advertising.Enumerations;
using Torvalio.XBOX.Advertising.Interfaces;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Advertising.DataContracts
{
    [XmlRootAttribute(Namespace = "")]
    public class Creative
    {
        /// <summary>
        /// Defaults to Linear when no child was read, so test Content for null rather than trusting
        /// this value.
        /// </summary>
        [XmlIgnore]
        public CreativeType Creativetype { get; set; }

        [XmlIgnore]
        public ICreativeType Content { get; set; }

        [XmlAttribute("AdID")]
        public string AdId { get; set; }

        [XmlAttributeAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Must be Positive Integer
        /// </summary>
        [XmlAttributeAttribute("sequence")]
        public int Sequence { get; set; }

        /// <summary>
        /// The setter only fills an empty Content, so the first of the three children read wins and
        /// later ones are ignored. A nil element read first leaves Content null but sets
        /// Creativetype.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public Linear Linear
        {
            get
            {
                return this.Content as Linear;
            }
            set
            {
                if (this.Content == null)
                {
                    this.Content = value;
                    this.Creativetype = CreativeType.Linear;
                }
            }
        }

        /// <summary>
        /// Read from an element named NonLinearAds, after the property name; the same goes for
        /// CompanionAds.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public NonLinear NonLinearAds
        {
            get
            {
                return this.Content as NonLinear;
            }
            set
            {
                if (this.Content == null)
                {
                    this.Content = value;
                    this.Creativetype = CreativeType.NonLinear;
                }
            }
        }

        [XmlElement(IsNullable = true)]
        public Companion CompanionAds
        {
            get
            {
                return this.Content as Companion;
            }
            set
            {
                if (this.Content == null)
                {
                    this.Content = value;
                    this.Creativetype = CreativeType.Companion;
                }
            }
        }
    }
}
