namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for Feature Paths
/// </summary>
public enum EFeaurePath
{
    /// <summary>
    /// Toolkit certificate.
    /// </summary>
    ToolKit,

    /// <summary>
    /// Toolkit logs.
    /// </summary>
    ToolKitLogs,

    /// <summary>
    /// Numbered after ToolKitLogs.
    /// </summary>
    CleanFiles,

    /// <summary>
    /// Numbered after CleanFiles.
    /// </summary>
    Hardware,
    Network,
    Performance,
    AV,
    DIY,
    SoftwareActivity,
    /// <summary>
    /// ClickFeed log file
    /// </summary>
    ClickFeedLogs,
    /// <summary>
    /// ClickFeeds folder.
    /// </summary>
    ClickFeeds,

    /// <summary>
    /// Numbered after ClickFeeds.
    /// </summary>
    Driver,

    /// <summary>
    /// CDM
    /// </summary>
    CDM,

    /// <summary>
    /// Numbered after CDM.
    /// </summary>
    MicroSurvey,

    /// <summary>
    /// UI Certificate key.
    /// </summary>
    UICertificate,

    /// <summary>
    /// CDM Certificate key.
    /// </summary>
    CDMCertificate,

    /// <summary>
    /// SRE Certificate key.
    /// </summary>
    SRECertificate,

    /// <summary>
    /// Key for the Certificate file to be used for signing. Data in this value will be the file path to the signing certificate.
    /// </summary>
    Certificate,
    /// <summary>
    /// DownloadsAddons and DownloadInbuilt are separate from Downloads, AddOn and InBuilt.
    /// </summary>
    DownloadsAddons,
    DownloadInbuilt,

    /// <summary>
    /// Numbered after DownloadInbuilt.
    /// </summary>
    ApplicationLogs,

    /// <summary>
    /// Disha
    /// </summary>
    Disha,

    /// <summary>
    /// Reports
    /// </summary>
    Reports,

    /// <summary>
    /// Config folder path.
    /// </summary>
    Config,
    /// <summary>
    /// AddOn and InBuilt follow Config in the numbering.
    /// </summary>
    AddOn,
    InBuilt,

    /// <summary>
    /// The members from here on carry no summary, and each takes the next value in order.
    /// </summary>
    OsRecoveryPlugin,

    /// <summary>
    /// SRE and SREHashDb are separate keys.
    /// </summary>
    SRE,

    /// <summary>
    /// Numbered after SRE.
    /// </summary>
    SREHashDb,

    /// <summary>
    /// Numbered after SREHashDb.
    /// </summary>
    DriverModel,

    /// <summary>
    /// Numbered after DriverModel.
    /// </summary>
    BDBDupLogs,

    /// <summary>
    /// Numbered after BDBDupLogs.
    /// </summary>
    FullSysInfo,

    /// <summary>
    /// Numbered after FullSysInfo.
    /// </summary>
    Installer,

    /// <summary>
    /// Numbered after Installer.
    /// </summary>
    Downloads,

    /// <summary>
    /// Numbered after Downloads.
    /// </summary>
    OsRecoveryLog,

    /// <summary>
    /// Numbered after OsRecoveryLog.
    /// </summary>
    CustomCatalog,

    /// <summary>
    /// Numbered after CustomCatalog.
    /// </summary>
    ESupport,

    /// <summary>
    /// Numbered after ESupport.
    /// </summary>
    Torritix,

    /// <summary>
    /// Numbered after Torritix.
    /// </summary>
    Ddac,

    /// <summary>
    /// Numbered after Ddac.
    /// </summary>
    Remediation,

    /// <summary>
    /// The last path key; add new keys after it.
    /// </summary>
    HwScripts,

    /// <summary>
    /// The agent's data folder itself.
    /// </summary>
    DORDETOR_DATA_PATH,

    /// <summary>
    /// The local application data folder of the account the agent runs under.
    /// </summary>
    LocalAppData,

    /// <summary>
    /// The data folder, which holds the UWP app's folder.
    /// </summary>
    UWP
}
