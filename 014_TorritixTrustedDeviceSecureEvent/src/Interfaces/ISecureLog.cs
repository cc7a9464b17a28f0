/*
 * Contract for a secure log that is opened or created through an ILogManager. It manages its log
 * files, exposes metadata values that are also declared on IMetadataFile, and writes, reads and
 * enumerates raw events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.Sel.Common.DataElements;
using Torritix.TrustedDevice.Sel.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface ISecureLog : IDisposable
    {
        void Open(ILogManager manager, string logName, Dictionary<string, object> properties);

        void Create(ILogManager manager, string logName, Dictionary<string, object> properties);

        void Close();

        void NewLogFile(string logName);

        ILogFile OpenLogFile(string logName);

        ILogFile OpenLogFile(IMetadataLogFileInfo logFileInfo);

        string Name { get; }

        uint ContentVersion { get; }
        
        uint RecordLength { get; }
        
        DtdselAlgorithm SigningAlgorithm { get; }

        DtdselHash HashAlgorithm { get; }

        ObservableCollection<IMetadataLogFileInfo> Logs { get; set; }
        Dictionary<string, RawEventData> Events { get; }

        /// <summary>
        /// Every parameter is optional. Called with no arguments, the reason defaults to Full, the
        /// file name to null and the offset to 0.
        /// </summary>
        void Rollover(RolloverReason reason = RolloverReason.Full, string fileName = null, long offset = 0);
        void WriteEvent(RawEventData data);
        void ReadEvents();
        IEnumerable<RawEventData> GetEventEnumerator();

    }
}
