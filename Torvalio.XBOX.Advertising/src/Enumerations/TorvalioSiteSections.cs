/*
 * Each name is passed by ToString into the URL's site section parameter, csid.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum TorvalioSiteSections
    {
        xbox360_watch,
        xbox360_main
    }
}
