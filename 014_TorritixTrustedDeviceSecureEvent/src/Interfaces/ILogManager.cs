/*
 * Contract for the object that creates, opens, checks and deletes secure logs by name. It also
 * supplies what those logs share: configuration data, the metadata file name, the folder layout,
 * secure storage, the public key, the log helper and the policy.
 */
using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SelCrypt.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.StaticPolicy;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface ILogManager : IDisposable
    {
        Dictionary<string, object> ConfigData { get; }
        string MetadataFileName { get; }
        string EventFolderHeirarchy { get; }
        ISecureStorage SecureStorage { get; }
        bool LogExists(string logName);
        void Delete(string logName);
        ISecureLog Create(string logName, Dictionary<string, object> properties);
        ISecureLog Open(string logName, Dictionary<string, object> properties);
        byte[] PublicKey { get; }

        bool IsSecured { get; }
        ILogHelper LogHelper { get; }
        ISecureEventLogPolicy Policy { get; }
    }
}
