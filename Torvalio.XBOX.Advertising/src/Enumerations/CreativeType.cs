/*
 * Records which child filled Creative.Content; Linear is also the default.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum CreativeType
    {
        Linear,
        NonLinear,
        Companion
    }
}
