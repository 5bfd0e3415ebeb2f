/*
 * Records whether Advertisement.Content came from an InLine or a Wrapper element.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum AdType
    {
        InLine,
        Wrapper
    }
}
