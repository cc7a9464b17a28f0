namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Defines the scan progress response type Enum.
    /// </summary>
    public enum IotScanProgressResponseType
    {
        /// <summary>
        /// None is zero, so an unset response type reads as None.
        /// </summary>
        None,
        ScanProgress,
        TermsAndCondition,
        TelemetryProgress,
        HardwareScanProgress,
        DriverScanProgress,
        DriverInstallProgress,
        AssignedToDeviceMessage
    }

    /// <summary>
    /// Defines the scan status Enum.
    /// </summary>
    public enum IotScanStatus
    {
        NotSet,
        ShowNotification,
        ShowTNC,
        ScanRunning,
    }

    public enum TempAdminAccessPasscodePage
    {
        /// <summary>
        /// Values follow declaration order from zero; BSODSCAN is the default.
        /// </summary>
        BSODSCAN,
        RUNALL,
        DRIVERSCAN,
        DRIVERINSTALL,
        DRIVERDETAILS,
        DELLCONNECT,
        HOME,
        COMPONENTSCAN,
        TEMPORARYADMINACCESS,
        HARDWARESCAN,
        FULLSCAN,
    }
    /// <summary>
    /// Represents the status of the user Security Scan Approval
    /// </summary>  
    public enum IotCaseCreationStatus
    {
        UnKnown,
        Success,
        Failed,
        Cancelled,
    }

    /// <summary>
    /// Represents the status of the software driver installation
    /// </summary>  
    public enum IotDriverInstallationStatus
    {
        /// <summary>
        /// Values start at 1, so zero is not a named installation status.
        /// </summary>
        Success = 1,
        Failed,
        Restart,
        Manual,
    }

    /// <summary>
    /// Represents the status of the userr 
    /// </summary>  
    public enum TerminateReason
    {
        /// <summary>
        /// None is zero, so an unset reason reads as None.
        /// </summary>
        None,
        SessionTimeOut,
        Error,
        ClientSessionDisconnect
    }
}
