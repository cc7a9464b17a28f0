using System;
using System.Collections.Generic;
using System.Configuration;
using Serilog;
using Serilog.Sinks.File;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// SDK client definition class to configure the log file client.
    /// </summary>
    public class LogFileClientConfiguration
    {
        /// <summary>
        /// Backing field for WebSvcEndPoint; it may hold a value without the trailing slash until
        /// the getter first runs.
        /// </summary>
        string _websvcendpoint = null;
        /// <summary>
        /// Zero here means unset; both accessors of Timeout replace any value that is not positive
        /// with TimeOut_Default.
        /// </summary>
        int _timeout = 0;

        /// <summary>
        /// default factory override Timeout value
        /// </summary>        
        public const int TimeOut_Default = 30;
        
        /// <summary>
        /// Log File web service endpoint. This value is provided to all clients by Torritix. <remarks>For eg http://svc.example/v1/en-US/</remarks>
        /// </summary>  
        public string WebSvcEndPoint
        {
            // Reading the endpoint can change the stored value, so the first read after a set may
            // append a slash and later reads return that same string.
            get
            {
                //Always have a trailing slash.
                if (!(string.IsNullOrWhiteSpace(_websvcendpoint))
                        && !(_websvcendpoint.EndsWith("/")))
                {
                    _websvcendpoint += "/";
                }
                return _websvcendpoint;
            }

            // The value is stored as given; the slash is added only when the value is read.
            set
            {
                // No check is made here, so an endpoint without a slash stays stored that way
                // until the getter is called.
                _websvcendpoint = value;
            }
        }
        /// <summary>
        /// Secrey api key provided to the client 
        /// </summary>
        public string WebSvcSecretKey { get; set; }
        /// <summary>
        /// Api key provided to the client
        /// </summary>
        public string WebSvcApiKey { get; set; }
        /// <summary>
        /// Service Api Timeout
        /// </summary>
        public int Timeout {
            // The getter also applies the default, so an instance that was never assigned a
            // timeout still reports 30.
            get
            {
                // Zero and negative values both count as unset; for example -5 reads back as 30.
                if (!(_timeout > 0))
                {
                    // The default is written back to the field, so later reads return it without
                    // testing again.
                    _timeout = TimeOut_Default;
                }
                // The unit is not stated here; TimeOut_Default is 30.
                return _timeout;

            }
            // The setter applies the same rule as the getter, so Timeout never returns a value
            // that is not positive.
            set { _timeout = value;
                // Assigning 0 or a negative value resets the timeout to TimeOut_Default instead of
                // keeping it.
                if (!(_timeout > 0))
                {
                    // After this line the stored value is always greater than zero.
                    _timeout = TimeOut_Default;
                }
            }
        }
        /// <summary>
        /// Flag to indicate if the configuration is valid
        /// </summary>
        public bool IsValidConfiguration
        {
            // Reading this property goes through the WebSvcEndPoint getter, so it can append the
            // trailing slash as a side effect.
            get
            {
                // The endpoint, keys and folder must each hold a non-whitespace value.
                // ClientAppVersion is only checked with IsNullOrEmpty, so a version made only of
                // spaces still passes. UserProxy, Timeout and the cache flags have no effect on
                // validity.
                bool configIsValid = (!string.IsNullOrWhiteSpace(WebSvcApiKey)
                            && !string.IsNullOrWhiteSpace(WebSvcEndPoint)
                            && !string.IsNullOrWhiteSpace(WebSvcSecretKey)
                            && !string.IsNullOrWhiteSpace(FolderPath)
                            && !(string.IsNullOrEmpty(ClientAppVersion)));

                // Every call evaluates the condition again, so changing any required property
                // later changes the result.
                return configIsValid;
            }

        }
        /// <summary>
        /// User defined proxy configuration. If proxy configuration is provided other sources of proxy configuration are ignored.
        /// </summary>        
        public ProxySettings UserProxy { get; set; }

        /// <summary>
        /// Version number of the client if provided by Torritix. Is null otherwise.
        /// </summary>
        public string ClientAppVersion { get; set; }

        /// <summary>
        /// Folder path location to retain the log files.
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// If set to true, SDK shares common LogFileProfile. Based on the FolderPath property All LogFileClient instance use common device profile stored in the FolderPath
        /// if this property is set to false, SDK instructs the instance to fetch from web service.
        /// </summary>
        public bool UseFileCacheForDeviceProfile { get; set; }
        /// <summary>
        /// Uploads the log files to the file cache on physcial disk.
        /// </summary>
        public bool UseFileCacheForLogFiles { get; set; }

        /// <summary>
        /// SDK Exceptions will not be handled within the framework.
        /// </summary>
        public bool BubbleSdkExceptions { get; set; }

        /// <summary>
        /// Log File Configuration
        /// </summary>
        public LogFileLogConfiguration LogFileLogConfig { get; set; }

    }

    /// <summary>
    /// Defines a device and the web service to use for that device.
    /// </summary>
    public class LogFileProfile
    {
        /// <summary>
        /// The date and time last time the local profile was refreshed from a remote call and saved.
        /// </summary>
        public string lastSavedDateTime;
        /// <summary>
        /// Information related to the system profile.
        /// </summary>
        public DeviceProfile Device;
    }

    /// <summary>
    /// Defines the user proxy settings
    /// </summary>
    public class ProxySettings
    {
        /// <summary>
        /// Proxy address
        /// </summary>        
        public Uri ProxyUri { get; set; }
        /// <summary>
        /// Name
        /// </summary>        
        public string Username { get; set; }

        /// <summary>
        /// Password
        /// </summary>        
        public string Password { get; set; }

        /// <summary>
        /// Domain name
        /// </summary>        
        public string Domain { get; set; }

        /// <summary>
        /// Network Proxy
        /// </summary>        
        public System.Net.IWebProxy Proxy { get; set; }

    }

    /// <summary>
    /// Policy for logfile management services.
    /// </summary>
    [Serializable()]
    public class ManagementPolicy
    {
        /// <summary>
        /// Long limit for the upload quota, which can be the maximum dataequal to 9,223,372,036,854,775,807
        /// </summary>
        public long QuotaUploadDailyLimit { get; set; }
        /// <summary>
        /// Long limit for the upload quota usage
        /// </summary>
        public long QuotaUploadCurrentDailyUsage { get; set; }
        /// <summary>
        /// Long limit for the individiual file upload.
        /// </summary>
        public long MaxFileSizeInBytes { get; set; }
        /// <summary>
        /// Long limit for the original individiual file upload.
        /// </summary>
        public long MaxOriginalFileSizeInBytes { get; set; }
        /// <summary>
        /// Long limit for the ingest api upload.
        /// </summary>
        public long IngestMaxAllowedSizeInBytes { get; set; }
        /// <summary>
        /// String value for the all supported file types.
        /// </summary>
        public string SupportedFileTypes { get; set; }
    }

    /// <summary>
    /// Defines an os profile
    /// </summary>
    public class OsProfile
    {
        /// <summary>
        /// Gets or sets the GEO Id of the system for all attached clients.
        /// </summary>
        public string GeoId { get; set; }

        /// <summary>
        /// Gets or sets the OS version of the system.
        /// </summary>
        public string OsVersion { get; set; }

        /// <summary>
        /// Gets or sets the OS SKU version of the system.
        /// </summary>
        public string OSSKU { get; set; }

        /// <summary>
        /// Gets or sets the OS language used on the system.
        /// </summary>
        public string OsLanguage { get; set; }

        /// <summary>
        /// Gets or sets the OOBE date of the OS.
        /// </summary>
        public string OobeDate { get; set; }
    }
    /// <summary>
    /// Policy for routing log files. 0 = Service, 1 = Blob
    /// </summary>
    [Serializable()]
    public class RoutingPolicy
    {
        /// <summary>
        /// ServiceBaseAddress
        /// </summary>
        public string ServiceBaseAddress { get; set; }

        /// <summary>
        /// StorageBaseAddress
        /// </summary>
        public string StorageBaseAddress { get; set; }

        /// <summary>
        /// Indicated the routing type, 0 = Service, 1 =Blob
        /// </summary>   
        public int RoutingType { get; set; }

        /// <summary>
        ///  Collection of upload options.
        /// </summary>
        public List<LogFileUploadType> UploadOptions { get; set; }

    }
    /// <summary>
    /// Policy for authentication and authorization.
    /// </summary>
    public class SecurityPolicy
    {
        /// <summary>
        /// Access token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Shared access signature token
        /// </summary>
        public string SasToken { get; set; }

        /// <summary>
        /// Roles
        /// </summary>
        public string[] Roles { get; set; }

        /// <summary>
        /// Token expiration
        /// </summary>
        public DateTime? Expires { get; set; }

        /// <summary>
        /// Indicates if the service security policy has expired
        /// </summary>        
        public bool HasExpired { get { return (DateTime.UtcNow >= Expires);} } 

        /// <summary>
        /// App name
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Refresh time.
        /// </summary>
        public int ProfileRefreshThresholdInSeconds { get; set; }

        /// <summary>
        ///Service timeout
        /// </summary>
        public int IngestTimeoutInSeconds { get; set; }
    }

    /// <summary>
    /// Defines the service policy
    /// </summary>
    [Serializable()]
    public class ServicePolicy
    {
        /// <summary>
        /// Service status
        /// </summary>        
        public string ServiceStatusCode { get; set; }

        /// <summary>
        /// Service status message.
        /// </summary>
        public string ServiceStatusMessage { get; set; }

        /// <summary>
        /// Container for service security policy.
        /// </summary>
        public SecurityPolicy ServiceSecurityPolicy { get; set; }

        /// <summary>
        /// Container for service routing policy.
        /// </summary>
        public RoutingPolicy ServiceRoutingPolicy { get; set; }

        /// <summary>
        /// Container for service management policy.
        /// </summary>
        public ManagementPolicy ServiceManagementPolicy { get; set; }

        /// <summary>
        /// Container for service blob upload policy.
        /// </summary>
        public UploadPolicy BlobUploadPolicy { get; set; }

        /// <summary>
        /// Container for platinum tracking error policy.
        /// </summary>
        public ErrorTrackingPolicy PlatinumTrackingPolicy { get; set; }

        /// <summary>
        /// Policy retrieval time taken from the service
        /// </summary>
        /// <remarks>Local time to help with expiration date.</remarks>
        public DateTime PolicyRetrievedUTC { get; set; }
    }
}
