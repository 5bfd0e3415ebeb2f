/*
 * Chooses whether CreativeGetMediaFileUrl looks for "video" or "image" in a media type.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum CreativeMediaFileType
    {
        Image,
        Video
    }
}
