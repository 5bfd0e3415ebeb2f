/*
 * Names must match Tracking event attributes exactly, since XML values are parsed by name.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum AdTrackingEvent
    {
        creativeView,
        start,
        midpoint,
        firstQuartile,
        thirdQuartile,
        complete,
        mute,
        unmute,
        pause,
        rewind,
        resume,
        fullscreen,
        expand,
        collapse,
        acceptInvitation,
        close
    }
}
