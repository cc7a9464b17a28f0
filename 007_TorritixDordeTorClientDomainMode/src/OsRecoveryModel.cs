using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
  /// <summary>
  /// User settings for OS recovery
  /// </summary>
  public class OsRecoveryUserSelectedSettings
  {
    /// <summary>
    /// Used hard disk space information
    /// </summary>
    public string RequiredDriveInfo { get; set; }

    /// <summary>
    /// If enabled will allow acess to all the available option to user.
    /// </summary>
    public bool IsAllOptionsEnabled { get; set; }

    /// <summary>
    /// Indicates whether the space available in the disk is sufficient.
    /// </summary>
    public bool HardDriveSpaceStatus { get; set; }

    /// <summary>
    /// Flag to indicate the space available in the hard disk.
    /// </summary>
    public bool RequiredSpaceAvailable { get; set; }

    /// <summary>
    /// hard disk space required for backup
    /// </summary>
    public string RequiredSpace { get; set; }

    /// <summary>
    /// Flag to indicate if the backup exist or not.
    /// </summary>
    public bool HasBackupExists { get; set; }

    /// <summary>
    /// Flag to indicate whether the scenario is a system repair scenario
    /// </summary>
    public bool SystemRepairOption { get; set; }

    /// <summary>
    /// User selected hard disk spcae for backup creation.
    /// </summary>
    public string UserOptedSpace { get; set; }

    /// <summary>
    /// Minimum hard disk spcae for backup creation.
    /// </summary>
    public string MinimumSpace { get; set; }

    /// <summary>
    /// Minimum space as selected option in UI
    /// </summary>
    public bool MinimumSpaceEnabled { get; set; }

    /// <summary>
    /// Recommended hard disk spcae for backup creation.
    /// </summary>
    public string RecommendedSpace { get; set; }

    /// <summary>
    /// Recommended space as selected option in UI
    /// </summary>
    public bool RecommendedSpaceEnabled { get; set; }

    /// <summary>
    /// Maximum hard disk spcae for backup creation.
    /// </summary>
    public string MaximumSpace { get; set; }

    /// <summary>
    /// Maximum space as selected option in UI
    /// </summary>
    public bool MaximumSpaceEnabled { get; set; }
  }

  /// <summary>
  /// Details of OS Recovery 
  /// </summary>
  [Serializable]

  public class OsRecoveryDetails : IResponseData
  {
    /// <summary>
    /// Flag to indicate if the service version is valid
    /// </summary>
    public bool IsValidServiceVersion { get; set; }

    /// <summary>
    /// Flag to Indicate whether instant restore is enabled
    /// </summary>
    public bool IsInstantRestoreEnabled { get; set; }

    /// <summary>
    /// Minimum space for snapshot creation and hard drive sapce in GB
    /// </summary>
    public int MinimumSpace { get; set; }

    /// <summary>
    /// Maximum space for snapshot creation and hard drive sapce in GB
    /// </summary>
    public int MaximumSpace { get; set; }

    /// <summary>
    /// Recommended space for snapshot creation and hard drive sapce in GB
    /// </summary>
    public int RecommendedSpace { get; set; }

    /// <summary>
    /// Total space used by snapshots
    /// </summary>
    public int SnapshotsUsedSpace { get; set; }

    /// <summary>
    /// User opted spcae for snapshots creation and hard drive space in GB.
    /// </summary>
    public int UserOptedSpace { get; set; }

    /// <summary>
    /// Flag to indicate wether a backup exists in the system.
    /// </summary>
    public bool BackUpExists { get; set; }

    /// <summary>
    /// Result on the pre setup operation.
    /// </summary>
    public string PreSetupResult { get; set; }

    /// <summary>
    /// Flag to indicate if the recovery was success previously.
    /// </summary>
    public bool RecoveryStatus { get; set; }

    /// <summary>
    /// Modification time
    /// </summary>
    public long ModifiedTime { get; set; }

    /// <summary>
    /// List of snapshots available with service
    /// </summary>
    public List<SnapshotDetails> SnapshotDetails { get; set; }
  }

  /// <summary>
  /// Details of snapshot and a time stamp  
  /// to track the snapshot creation time.
  /// </summary>
  public class SnapshotDetails
  {
    /// <summary>
    /// Snapshot ID
    /// </summary>
    public int SnapShotId { get; set; }

    /// <summary>
    /// Create date and Time of the snapshot
    /// </summary>
    public DateTime CreatedDateAndTime { get; set; }

    /// <summary>
    /// List of snapshot IDs to be removed
    /// </summary>
    public List<string> TobeRemoved { get; set; }

    /// <summary>
    /// List of snapshot IDs to be restored
    /// </summary>
    public List<string> TobeRestored { get; set; }
  }
}
