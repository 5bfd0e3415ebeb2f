/*
 * Its name, PREROLL, is written into the tile URL's tpcl parameter.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum AdSlotTimePosition
    {
        PREROLL,
    }
}
