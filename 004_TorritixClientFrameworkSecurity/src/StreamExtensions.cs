using System.IO;

namespace Torritix.Client.Framework.Security;

internal static class StreamExtensions
{
   /// <summary>
   /// Converts a <see cref="Stream"/> to a memory buffer.
   /// </summary>
   /// <param name="stream">Stream to copy</param>
   /// <returns>The memory buffer containing the stream copy</returns>
   public static byte[] ToByteArray(this Stream stream)
   {
      // A MemoryStream is copied from its whole buffer, whatever its current position, and its
      // position is left untouched.
      if (stream is MemoryStream s)
      {
         return s.ToArray();
      }

      using var memoryStream = new MemoryStream();

      // Other streams are copied from the current position to the end, then rewound to where they
      // were; this requires a seekable stream.
      long originalPosition = stream.Position;
      stream.CopyTo(memoryStream);
      stream.Seek(originalPosition, SeekOrigin.Begin);

      return memoryStream.ToArray();
   }
}
