using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains fields related to AlertScanResults table
    /// </summary>
    [Serializable]
    public class AlertDetails
    {
        /// <summary>
        /// Initializes a new instance of <see cref= "AlertDetails" /> class.
        /// </summary>
        public AlertDetails()
        {
            // Defaults for a new alert: major severity and high case severity, until the scan that
            // raises it sets its own values.
            Severity = ESeverity.MAJOR;
            CaseSeverity = ECaseSeverity.HIGH;
            // Identifiers start as empty strings, not null, so string operations on a fresh alert
            // need no null check.
            EPpid = string.Empty;
            EpsaValidationCode= string.Empty;
            // Properties has a private setter, so this dictionary is the only one an instance ever
            // holds; callers add entries to it and cannot replace it.
            Properties = new Dictionary<string, string>();
            // Recommendation and BSOD details are created up front so their members can be set
            // straight away. The WER BSOD and free fall details are not, and stay null until
            // assigned.
            AlertRecommendations = new AlertRecommendations();
            BsodAlertDetails = new BsodAlertDetails();
        }

        /// <summary>
        /// Gets or sets primary key for the alerts table
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Get or set Event ID for the alert
        /// </summary>
        public string EventId { get; set; }

        ///<summary>
        ///Gets or sets Trap Id for Opensnmp trap alert
        ///</summary>
        public string TrapId { get; set; }

        /// <summary>
        /// Sets or Get if any alert is generated from event scan or syteminfo or opensnmp
        /// </summary>
        public EEventSource EventSource { get; set; }

        /// <summary>
        /// Gets or sets scan source of alert generation.
        /// </summary>
        public EScanSource ScanSource { get; set; }

        /// <summary>
        /// Gets or sets Severity for the alert
        /// </summary>
        public ESeverity Severity { get; set; }

        /// <summary>
        /// Gets or sets Alert Message
        /// </summary>
        public string AlertMessage { get; set; }

        /// <summary>
        /// Gets or sets AlertTimeStamp
        /// </summary>
        public long AlertTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets CommodityType for the alert
        /// </summary>
        public string Commodity { get; set; }

        /// <summary>
        /// Gets or sets ePPID for the alert
        /// </summary>
        public string EPpid { get; set; }

        /// <summary>
        /// Gets or sets ePSAGatewayCode for the alert
        /// </summary>
        public string EpsaValidationCode { get; set; }

        /// <summary>
        /// Gets or sets if the alert is already sent successfully to server
        /// </summary>
        public bool IsEnqueued { get; set; }

        /// <summary>
        /// Gets or sets alert status
        /// </summary>
        public EAlertStatus AlertStatus { get; set; }

        /// <summary>
        /// Gets or sets whether alert has been sent to technician
        /// </summary>
        public bool? RequestTechnician { get; set; }

        /// <summary>
        /// Gets or sets case ID
        /// </summary>
        public string CaseId { get; set; }

        /// <summary>
        /// Gets or sets unix epoch
        /// </summary>
        public long LastAlertSentTimestamp { get; set; }

        /// <summary>
        /// Gets or sets auto case type
        /// </summary>
        public string AutoCaseType { get; set; }

        /// <summary>
        /// Gets or sets whether to show skip error code
        /// </summary>
        public bool? ShowSkip { get; set; }

        /// <summary>
        /// Gets or sets related alert recommendations
        /// </summary>
        public AlertRecommendations AlertRecommendations { get; set; }

        /// <summary>
        /// Alert details for BSOD
        /// </summary>
        public BsodAlertDetails BsodAlertDetails { get; set; }

        /// <summary>
        /// Gets or sets BSOD details using the parameter in the event logged in WER
        /// </summary>
        public BsodWerAlertDetails BsodWERAlertDetails { get; set; }

        /// <summary>
        /// Gets or sets Free Fall details for telemetry from WiFi driver
        /// </summary>
        public FreeFallAlertDetails FreeFallAlertDetails { get; set; }

        /// <summary>
        /// Gets or sets whether the alert is from scheduled asset scan
        /// in case of os unclean shutdown, this will be false
        /// </summary>
        public bool IsScheduledOrMonitoredAlert { get; set; }

        /// <summary>
        /// Gets or sets alert severity
        /// </summary>
        public ECaseSeverity CaseSeverity { get; set; }

        /// <summary>
        /// Gets or sets entitlements of a warranty item
        /// </summary>
        public string Entitlements { get; set; }

        /// <summary>
        /// Gets or sets alert resolution type
        /// </summary>
        public EAlertResolutionType ResolutionType { get; set; }

        /// <summary>
        /// Diagnostic execution command is optional we have currently supporting for bsod alerts.
        /// </summary>
        public string DiagnosticExecutionCommand { get; set; }

        /// <summary>
        /// Gets or sets batch ID for grouping the events that occurred in a session
        /// </summary>
        public string BatchId { get; set; }
        /// <summary>
        /// Gets or sets Diagnostic file path
        /// </summary>
        public string DiagFilePath { get; set; }

        /// <summary>
        /// Generic property to store additional events-specific values
        /// </summary>
        public Dictionary<string, string> Properties { get; private set; }

        /// <summary>
        /// Get or set the Domain Controller Server Name
        /// </summary>
        public string FusId { get; set; }

        /// <summary>
        /// Gets or sets modified time in epoch
        /// </summary>
        public long ModifiedTime { get; set; }
    }

    /// <summary>
    /// Container class to hold recommendation details
    /// </summary>
    [Serializable]
    public class AlertRecommendations
    {
        /// <summary>
        /// Recommendation file main recommendation id
        /// </summary>
        public string RecommendationId { get; set; }

        /// <summary>
        /// Partner alerts may not contain main recommendation id, so downloaded ODE diag from recommendations.xml
        /// will be stored in this property.
        /// </summary>
        public string ODEDiagnosticId { get; set; }

        /// <summary>
        /// Recommended service type. For device events this property is set with recommendation code provided
        /// in the latest system info payload
        /// </summary>
        public string RecommendationCode { get; set; }

        /// <summary>
        /// Recommendation Status of a particular alert
        /// </summary>
        public ERecommendationStatus RecommendationStatus { get; set; }

        /// <summary>
        /// Gets or sets Recommendation Message
        /// </summary>
        public string RecommendationMessage { get; set; }

        /// <summary>
        /// Gets or sets the service type
        /// </summary>
        public EAlertServiceType ServiceType { get; set; }

        /// <summary>
        /// Gets or sets the replacable unit type
        /// </summary>
        public EReplacebleUnitType ReplacebleUnit { get; set; }

        /// <summary>
        /// Recommended service type. For device events this property is set from DiagnoseDevice API response.
        /// </summary>
        public EAlertServiceType RecommendedServiceType { get; set; }

        /// <summary>
        /// Gets or sets whether process is process retry
        /// </summary>
        public bool IsProcessRetryRequired { get; set; }

        /// <summary>
        /// Time the recommendation was recorded. It is a long, like the other timestamps on this
        /// model, rather than a DateTime.
        /// </summary>
        public long RecommendationDateTime { get; set; }
    }
}
