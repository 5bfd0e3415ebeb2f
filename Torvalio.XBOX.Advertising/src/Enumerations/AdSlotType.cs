/*
 * The member name is written as it stands into the tile URL's ptgt parameter.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum AdSlotType
    {
        a
    }
}
