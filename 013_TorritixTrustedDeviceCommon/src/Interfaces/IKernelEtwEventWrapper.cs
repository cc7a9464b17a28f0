using System.Diagnostics;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// A provider for logging to a special kernel ETW directory.
    /// </summary>
    public interface IKernelEtwEventWrapper
    {
        /// <summary>
        /// Takes a standard EventLogEntryType severity plus agent event and category identifiers.
        /// </summary>
        void WriteKernelEtwEntry(string message, EventLogEntryType type, EventId eventID, CategoryId category);
    }
}
