/*
 * Reads a stream's remaining text as one string, then closes the stream along with the reader.
 */
using System.IO;

namespace Torvalio.XBOX.Common.Helpers
{
    public static class StreamHelper
    {
        public static string ReadString(this Stream stream)
        {
            using (var sr = new StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
