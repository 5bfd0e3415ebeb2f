/*
 * XML shape of a continuous-play session read from a "ContinuousPlaySession" root, holding the
 * session identity and the next recommended video.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot(ElementName = "ContinuousPlaySession")]
    public class RecommendationSessionResponse : BaseEntity
    {
        [XmlElement]
        public string SessionID
        {
            get;
            set;
        }

        [XmlElement]
        public string SessionType
        {
            get;
            set;
        }

        [XmlElement]
        public VideoModel RecommendedVideo
        {
            get;
            set;
        }
    }
}
