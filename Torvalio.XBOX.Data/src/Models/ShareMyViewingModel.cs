/*
 * XML flag for sharing viewing activity, which is on by default.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class ShareMyViewingModel
    {
        /// <summary>
        /// XmlSerializer runs this constructor, so Shared stays true when the element is missing.
        /// </summary>
        public ShareMyViewingModel()
        {
            Shared = true;
        }

        [XmlElement]
        public bool Shared { get; set; }
    }
}
