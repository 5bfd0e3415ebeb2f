/*
 * XML record of one user's settings: autoplay, viewing-sharing and history preferences, with the
 * modification time.
 */
using System;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class UserSettingsModel
    {
        [XmlElement]
        public string UserId { get; set; }

        [XmlElement]
        public DateTime ModifiedDate { get; set; }

        [XmlElement]
        public bool AutoPlay { get; set; }

        [XmlElement]
        public ShareMyViewingModel ShareMyViewing { get; set; }

        [XmlElement]
        public HistorySettingsModel HistorySettings { get; set; }
    }
}
