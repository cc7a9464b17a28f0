using Torritix.Client.Framework.Security;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.PathIntegrityControl
{
    /// <summary>
    /// Hands out the path integrity implementation for the Torritix folder under ProgramData.
    /// </summary>
    public class PathIntegrityImplementationObject : IPathIntegrityImplementationObject
    {
        /// <summary>
        /// The file calls its redirection checks use; null uses the Windows ones. Off Windows a
        /// program (or a test) sets a stand-in.
        /// </summary>
        public static INativeInterop NativeInterop { get; set; }

        public IPathIntegrityImplementation GetPathIntegrityImplementationObject(ILogHelper logHelper = null)
        {
            return new PathIntegrityImplementation(logHelper ?? new LogHelper(), nativeInterop: NativeInterop);
        }
    }
}
