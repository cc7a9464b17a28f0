using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class has common fields that will be used when we deal with application crash aspects
    /// </summary>
    public class Event
    {
        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string EventTitle { get; set; }

        /// <summary>
        /// Gets or sets detail of the event
        /// </summary>
        public string EventDetail { get; set; }

        /// <summary>
        /// Gets or sets when this event occurred
        /// </summary>
        public DateTime DateTime { get; set; }
    }

    /// <summary>
    /// Represent the troubleshooting tips.
    /// </summary>
    public class TroubleshootingSteps
    {
        /// <summary>
        /// Gets or sets troubleshooting tip message
        /// </summary>
        public string TipMessage { get; set; }

        /// <summary>
        /// Gets or sets troubleshooting tip type
        /// </summary>
        public string TaskType { get; set; }

        /// <summary>
        /// Gets or sets tip ODE diag parameters
        /// </summary>
        public List<string> Parameters { get; set; }
    }

    /// <summary>
    /// This class has common fields that will be used when we deal with Bsod aspects
    /// </summary>
    public class Bsod
    {
        /// <summary>
        /// Gets or sets key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets BSOD Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets BSOD cause
        /// </summary>
        public string Cause { get; set; }

        /// <summary>
        /// Gets or sets timestamp
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// Gets or sets bugCheckCode
        /// </summary>
        public string BugCheckCode { get; set; }

        /// <summary>
        /// Gets or sets bugCheckParams
        /// </summary>
        public List<string> BugCheckParams { get; set; }

        /// <summary>
        /// Gets or sets driver name
        /// </summary>
        public string Driver { get; set; }

        /// <summary>
        /// Gets or sets driver version
        /// </summary>
        public string DriverVersion { get; set; }

        /// <summary>
        /// Gets or sets device info
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// Gets or sets ReportID.
        /// </summary>
        public string ReportID { get; set; }

        /// <summary>
        /// Gets or sets troubleshooting tips collection.
        /// </summary>
        public List<TroubleshootingSteps> TroubleshootingSteps { get; set; }
    }

    /// <summary>
    /// This class has common fields that will be used when we deal with application crash aspects
    /// </summary>
    public class AppCrash
    {
        /// <summary>
        /// Gets or sets when this application crash occurred
        /// </summary>
        public string DateTime { get; set; }

        /// <summary>
        /// Gets or sets application crash status. Values could be running/closed
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets events
        /// </summary>
        public List<Event> Events { get; set; }

        /// <summary>
        /// Gets or sets BSODs
        /// </summary>
        public List<Bsod> BSODs { get; set; }
    }
}
