/*
 * Looks up a tracking URL on a creative.
 */
using System.Linq;

using Torvalio.XBOX.Advertising.Interfaces;
using Torvalio.XBOX.Advertising.Enumerations;
using Torvalio.XBOX.Advertising.DataContracts;

namespace Torvalio.XBOX.Advertising.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Returns the text of the first Tracking element whose event matches, or an empty string;
        /// Content and its TrackingEvents must be non-null.
        /// </summary>
        public static string GetTrackingEventUrl(this Creative creative, AdTrackingEvent trackingEvent)
        {
            var trackingEventUrl = creative.Content.TrackingEvents.TrackingEventItems.FirstOrDefault(t => t.Event == trackingEvent);

            return trackingEventUrl == null ? string.Empty : trackingEventUrl.Data;
        }
    }
}
