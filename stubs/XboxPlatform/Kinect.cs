// Stand-in for the Xbox runtime (Kinect input): the input mode and the engaged user are plain
// values that a caller sets; no sensor is read.
namespace Microsoft.Xbox.Input
{
    public enum InputModality
    {
        Controller,
        Mode1
    }

    public class EngagedUser
    {
        public ulong TrackingId { get; set; }
        public int PlayerIndex { get; set; }
    }

    public static class Kinect
    {
        public static InputModality CurrentInputModality { get; set; }

        public static EngagedUser EngagedUserInformation { get; set; }
    }
}
