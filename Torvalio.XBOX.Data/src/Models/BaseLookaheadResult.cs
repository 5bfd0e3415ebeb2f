/*
 * Abstract contract for lookahead results: a display title, an entity-type label and an
 * identifier.
 */
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    [XmlRoot]
    public abstract class BaseLookaheadResult
    {
        public abstract string Title { get; }

        public abstract string EntityType { get; }

        public abstract string ID { get; }
    }
}
