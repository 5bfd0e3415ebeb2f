/*
 * Holds the TrackEnabled flag, which the constructor sets to true, so it stays true when the XML
 * omits it.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public class HistorySettingsModel
    {
        public HistorySettingsModel()
        {
            TrackEnabled = true;
        }

        [XmlElement]
        public bool TrackEnabled { get; set; }
    }
}
