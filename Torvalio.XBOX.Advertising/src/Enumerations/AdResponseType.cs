/*
 * The only member; its name, VAST2, is written into the request URL's resp parameter.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum AdResponseType
    {
        VAST2
    }
}
