/*
 * Holds an error's title and message as two settable strings.
 */
namespace Torvalio.XBOX.Common.Exceptions
{
    public class ErrorData
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
