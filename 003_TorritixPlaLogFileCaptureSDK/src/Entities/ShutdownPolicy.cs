/*
 * Holds a service shutdown instruction: a status code and message, a duration in days that falls
 * back to seven when not positive, and expiry checked against the UTC clock. The HTTP status and
 * both times are JsonIgnore, so Newtonsoft.Json leaves them out.
 */
using Newtonsoft.Json;
using System;
using System.Net;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    [Serializable]
    public class ShutdownPolicy
    {
        public string ServiceStatusCode { get; set; }
        public string ServiceStatusMessage { get; set; }
        [JsonIgnore]
        public HttpStatusCode ServiceHttpStatus { get; set; }
        private double _shutdownDuration = 0;
        public const Double Shutdown_Default = 7;
        public double ShutdownDurationInDays
        {
            get
            {
                // A stored 0 or -2 reads back as 7, and the 7 is kept in the field.
                if (_shutdownDuration <= 0) _shutdownDuration = Shutdown_Default;
                return _shutdownDuration;
            }
            set
            {
                _shutdownDuration = value;
                if (_shutdownDuration <= 0) _shutdownDuration = Shutdown_Default;
            }
        }

        [JsonIgnore]
        public DateTime CreatedUtc { get; set; }
        [JsonIgnore]
        public DateTime ExpiresUtc { get; set; }
        /// <summary>
        /// A default ExpiresUtc is DateTime.MinValue, so an unset policy counts as already expired.
        /// </summary>
        public bool HasExpired { get { return DateTime.UtcNow >= ExpiresUtc; } }
    }
}
