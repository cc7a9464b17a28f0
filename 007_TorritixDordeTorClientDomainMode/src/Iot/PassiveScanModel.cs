using System.Collections.Generic;
using System.Linq;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// This class is use to collect remote command meta data
    /// </summary>
    public sealed class RemoteActionMetaData
    {
        /// <summary>
        /// Gets or sets the source .
        /// </summary>
        public RemoteActionTriggerdSource src { get; set; }

        /// <summary>
        /// Gets or sets the Created time.
        /// </summary>
        public string Time { get; set; }
    }

    /// <summary>
    /// Driver catalog trigger as it is written to and read from the device twin; the lowercase
    /// names match the wire fields.
    /// </summary>
    public sealed class DrvCat
    {
        public string prms { get; set; }
        /// <summary>
        /// Numeric timestamp; its unit is set by the producer and is not checked here.
        /// </summary>
        public long time { get; set; }
    }

    /// <summary>
    /// Event handed to the passive notification agent, pairing the command with what happened to
    /// it.
    /// </summary>
    public sealed class PassiveNotificationAgentEventInfo
    {
        /// <summary>
        /// Gets or sets the command info.
        /// </summary>
        public RemoteCommandInfo CommandInfo { get; set; }

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        public PassiveNotificationAgentEventType EventType { get; set; }

    }

    /// <summary>
    /// Wrapper that reports the status of a remote driver catalog scan.
    /// </summary>
    public sealed class DrvCatInfo
    {
        /// <summary>
        /// Gets or sets DriverCatalog status.
        /// </summary>
        public RemoteScanStatus Status { get; set; }
    }

    /// <summary>
    /// Installation status tied to a transaction id, using the IoT-side status enum.
    /// </summary>
    public sealed class DriverInstallationStatus
    {
        /// <summary>
        /// Gets or sets Transaction Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the driver installation status.
        /// </summary>
        public IotDriverInstallationStatus Sts { get; set; }
    }

    /// <summary>
    /// Same shape as DriverInstallationStatus, but Sts carries the raw driver exit code instead of
    /// a status enum.
    /// </summary>
    public sealed class DriverInstallationSts
    {
        /// <summary>
        /// Gets or sets Transaction Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the driver installation status.
        /// </summary>
        public DriverExitCode Sts { get; set; }
    }

    /// <summary>
    /// Site configuration trigger; the source defaults to Td when the incoming payload leaves it
    /// out.
    /// </summary>
    public sealed class SiteConfig
    {
        /// <summary>
        /// Gets or sets the source field for SiteConfig trigger.
        /// </summary>
        public RemoteActionTriggerdSource src { get; set; } = RemoteActionTriggerdSource.Td;

        /// <summary>
        /// Gets or sets the created time for site config trigger.
        /// </summary>
        public long time { get; set; }

        /// <summary>
        /// Gets or sets the td version
        /// </summary>
        public long DtVersion { get; set; }
    }

    /// <summary>
    /// Holds brief info of an already taken system restore point.
    /// </summary>
    public sealed class SystemRestorePoint
    {
        /// <summary>
        /// Sequence number of the restore point.
        /// </summary>
        public uint seqNo { get; set; }

        /// <summary>
        /// Creation time of the restore point.
        /// </summary>
        public long crtTime { get; set; }
    }

    /// <summary>
    /// Commercial DTC trigger. The source defaults to Td, and msgIds stays null unless the payload
    /// supplies it.
    /// </summary>
    public sealed class CommercialDtcCommandInfo
    {
        /// <summary>
        /// The source field for commercial DTC trigger.
        /// </summary>
        public RemoteActionTriggerdSource src { get; set; } = RemoteActionTriggerdSource.Td;

        /// <summary>
        /// The time field for commercial DTC trigger.
        /// </summary>
        public long time { get; set; }

        /// <summary>
        /// The DtVersion field for commercial DTC trigger.
        /// </summary>
        public long dtVersion { get; set; }

        /// <summary>
        /// Gets or sets the queued Notification messages from IOT server.
        /// </summary>
        public List<string> msgIds { get; set; }
    }
}
