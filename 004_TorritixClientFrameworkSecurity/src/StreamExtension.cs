using System;
using System.IO;

namespace Torritix.Client.Framework.Security
{
    public static class StreamExtension
    {
        public static byte[] ToByteArray(this Stream stream)
        {
            // A MemoryStream returns its whole contents, whatever its current position.
            if (stream is MemoryStream)
            {
                return ((MemoryStream)stream).ToArray();
            }
            else
            {
                using (var memoryStream = new MemoryStream())
                {
                    // If the stream is not at 0, make a note of where it currently is, so we can seek back to it.
                    long initialStreamPosition = stream.Position;
                    stream.CopyTo(memoryStream);
                    stream.Seek(initialStreamPosition, SeekOrigin.Begin);
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
