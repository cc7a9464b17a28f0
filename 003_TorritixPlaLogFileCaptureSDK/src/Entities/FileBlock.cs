using System.IO;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Reprsenation of File Block with an id and Stream
    /// </summary>
    internal class FileBlock
    {
        /// <summary>
        /// Pairs a block id with the stream of its content; the stream's owner is not set here.
        /// </summary>
        public string Id { get; set; }

        public Stream Content { get; set; }
    }
}
