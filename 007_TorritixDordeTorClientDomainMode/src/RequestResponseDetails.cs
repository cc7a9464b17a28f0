using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class FullSysInfoResponse : IResponseData
    {
        public bool Status { get; set; }
        public string FullSysInfoPath { get; set; }
    }

    /// <summary>
    /// Class contains details of a hardware diagnostic run
    /// </summary>
    [Serializable]
    public class HardwareDiagResults
    {
        /// <summary>
        /// Starts with an empty list, so callers can add results without a null check unless the
        /// list is replaced later.
        /// </summary>
        public HardwareDiagResults()
        {
            HardwareDiagResultDetails = new List<HardwareDiagResultDetails>();
        }

        /// <summary>
        /// Gets or sets primary key of hardwarediagresult table
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets script human readable exit code
        /// </summary>
        public string ScriptResult { get; set; }

        /// <summary>
        /// Gets or sets language independent script exit code
        /// </summary>
        public string ScriptResultKey { get; set; }

        /// <summary>
        /// Gets or sets script execution time in format HH:mm:ss
        /// </summary>
        public string ScriptDuration { get; set; }

        /// <summary>
        /// Gets or sets enum EDiagnosticFlowType
        /// </summary>
        public EDiagnosticFlowType SourceType { get; set; }

        /// <summary>
        /// Gets or sets value of enum EScanSource
        /// </summary>
        public EScanSource ScanSource { get; set; }

        /// <summary>
        /// Gets or sets value of enum ELaunchContext
        /// </summary>
        public ELaunchContext LaunchContext { get; set; }

        /// <summary>
        /// Gets or sets value of List<HardwareDiagResultDetails>
        /// </summary>
        public List<HardwareDiagResultDetails> HardwareDiagResultDetails { get; set; }

        /// <summary>
        /// Gets or sets value of last modified time
        /// </summary>
        public long ModifiedTime { get; set; }

        /// <summary>
        /// Free-text scan type, separate from the enum-typed source and context above.
        /// </summary>
        public string IndividualScanType { get; set; }
    }

    /// <summary>
    /// Class which contains the test result parameters.
    /// </summary>
    [Serializable]
    public class HardwareDiagResultDetails
    {
        /// <summary>
        /// Gets or sets value of hardware diagnostic result.
        /// </summary>
        public HardwareDiagResults HardwareDiagResults { get; set; }

        /// <summary>
        /// Gets or set the Device Id 
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the executed test name
        /// </summary>
        public string TestName { get; set; }

        /// <summary>
        /// Gets or sets type of the device 
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the device description 
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the device capabilities 
        /// </summary>
        public string Capabilities { get; set; }

        /// <summary>
        /// Gets or sets category id of the test 
        /// </summary>
        public string CatagoryId { get; set; }

        /// <summary>
        /// Gets or sets category of the test  
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the language independent script key 
        /// </summary>
        public string ScriptKey { get; set; }

        /// <summary>
        /// Gets or sets duration the test
        /// </summary>
        public string TestDuration { get; set; }

        /// <summary>
        /// Gets or sets language independent device result exit key
        /// </summary>
        public string DeviceResultKey { get; set; }

        /// <summary>
        /// Gets or sets language specific device result exit key
        /// </summary>
        public string DeviceResult { get; set; }

        /// <summary>
        /// Gets or sets language independent test result exit key
        /// </summary>
        public string TestResultKey { get; set; }

        /// <summary>
        /// Gets or sets language specific test result exit key
        /// </summary>
        public string TestResult { get; set; }

        /// <summary>
        /// Gets or sets customer error code
        /// This error key will be consumed in Knowledge article as for explanation
        /// </summary>
        public string CustomerErrorCode { get; set; }
    }

    /// <summary>
    /// The members are virtual, presumably for ORM proxying; that follows the pattern of the other
    /// table entities.
    /// </summary>
    public class HashDBDetails
    {
        public virtual long Id { get; set; }

        public virtual bool IsUpdateAvailable { get; set; }

        public virtual long Version { get; set; }

        public virtual string DownloadPathURL { get; set; }

        public virtual string DownloadFilehash { get; set; }
    }

    [Serializable]
    public class HBRequestDetails
    {
        public DeviceDetails DeviceDetails { get; set; }
        public List<AlertDetails> Alerts { get; set; }
        public List<ScanResult> SoftwareScanDetails { get; set; }
        public DateTime LastQueriedEntitlementDate { get; set; }
        public bool IsRegistered { get; set; }
        /// <summary>
        /// An integer, so it holds a count or code rather than a flag.
        /// </summary>
        public int ApplCrash { get; set; }
        public bool UploadSetting { get; set; }
    }
    public class HBResponseDetails
    {
        public CheckSumHBResponse CheckSumHBResponse { get; set; }
        public bool Status { get; set; }
        public bool CallWarranty { get; set; }
    }

    public class HeartBeatResponse
    {
        /// <summary>
        /// Both the DataContract and System.Text.Json names are pinned to "Code", so renaming the
        /// property leaves the wire name unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Code")]
        [System.Text.Json.Serialization.JsonPropertyName("Code")]
        public string Code { get; set; }

        /// <summary>
        /// The date is kept as a string exactly as received; it is not parsed into DateTime.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "EntitlementLastUpdatedDate")]
        [System.Text.Json.Serialization.JsonPropertyName("EntitlementLastUpdatedDate")]
        public string EntitlementLastUpdatedDate { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Payload")]
        [System.Text.Json.Serialization.JsonPropertyName("Payload")]
        public CheckSumHBResponse Payload { get; set; }
    }

    /// <summary>
    /// Running totals per category. Each category reuses the OptimizationDetails shape.
    /// </summary>
    public class HistorySummary
    {
        public SpaceRecoveredDetails SpaceRecovered { get; set; }
        public VirusDeletedCountDetails VirusDeletedCount { get; set; }
        public UpdatesInstalledCountDetails UpdatesInstalledCount { get; set; }
        public FilesOptimizedDetails FilesOptimized { get; set; }
        public OptimizationDetails OptimizeNetwork { get; set; }
    }

    public class LastExecutedScanResults
    {
        public SpaceRecoveredDetails LastSpaceRecovered { get; set; }
        public VirusDeletedCountDetails LastVirusDeletedCount { get; set; }
        /// <summary>
        /// The only member that uses the Last-prefixed type rather than the totals type.
        /// </summary>
        public LastUpdatesInstalledCountDetails LastUpdatesInstalledCount { get; set; }
        public FilesOptimizedDetails LastFilesOptimized { get; set; }
    }

    /// <summary>
    /// Counts are held as strings and default to "0", not null. Consumers therefore get a
    /// number-like value even when nothing was recorded.
    /// </summary>
    public class OptimizationDetails
    {
        public string ToBeOptimized { get; set; } = "0";

        public string Optimized { get; set; } = "0";

        public bool IsOptimized { get; set; }
    }

    /// <summary>
    /// The empty subclasses only give each category a distinct type name; they share the
    /// OptimizationDetails fields.
    /// </summary>
    public class SpaceRecoveredDetails : OptimizationDetails
    {
    }

    public class VirusDeletedCountDetails : OptimizationDetails
    {
    }

    public class UpdatesInstalledCountDetails : OptimizationDetails
    {
    }

    public class LastUpdatesInstalledCountDetails : OptimizationDetails
    {
    }

    public class FilesOptimizedDetails : OptimizationDetails
    {
    }
    /// <summary>
    /// Class contains details of init process
    /// </summary>
    [Serializable]
    public class InstallDetails
    {
        /// <summary>
        /// Gets or sets Client's installed date time
        /// </summary>
        public DateTime InstallDateTime { get; set; }

        /// <summary>
        /// Gets or sets Installed Client's version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Null means no upgrade source was recorded.
        /// </summary>
        public string UpgradedFrom { get; set; } = null;

        /// <summary>
        /// Gets or sets type of project
        /// </summary>
        public EProjectType ProjectType { get; set; }

        /// <summary>
        /// Gets or sets current installation folder path
        /// </summary>
        public string InstallDir { get; set; }

        /// <summary>
        /// Gets or sets current installation binary folder path
        /// </summary>
        public string InstallBinDir { get; set; }

        /// <summary>
        /// Gets or sets current programdata folder path
        /// </summary>
        public string ProgramDataDir { get; set; }

        /// <summary>
        /// Gets or sets current programdata SRE folder path
        /// </summary>
        public string ProgramDataSREDir { get; set; }

        /// <summary>
        /// Gets or sets current programdata DDV folder path
        /// </summary>
        public string ProgramDataDDVDir { get; set; }

        /// <summary>
        /// Gets or sets current programdata BDB folder path
        /// </summary>
        public string ProgramDataBDBDir { get; set; }

        /// <summary>
        /// Gets or sets current programdata SA Remidiation folder path
        /// </summary>
        public string ProgramDataSARemidiationDir { get; set; }

        /// <summary>
        /// Gets or sets current programdata OSRecovery folder path
        /// </summary>
        public string ProgramDataOSRecoveryToolDir { get; set; }

        /// <summary>
        /// Gets or sets Client's installed build number
        /// </summary>
        public string Build { get; set; }
    }
}
