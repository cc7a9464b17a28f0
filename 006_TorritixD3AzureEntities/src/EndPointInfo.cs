/*
 * Holds event hub endpoint connection details and an access token, and derives the token's
 * lifetime and expiry state from its stored UTC creation and expiry times.
 */
using System;

namespace Torritix.D3.Azure.Entities
{
    public class EndPointInfo
    {
        public string NamespaceUrl { get; set; }
        public string EventHubName { get; set; }
        public string EventHubKey { get; set; }
        public string RuleName { get; set; }
        public string Token { get; set; }
        public DateTime CreatedUtc { get; set; }

        public DateTime ExpiresUtc { get; set; }

        /// <summary>
        /// Recomputed on every read; it is negative if ExpiresUtc precedes CreatedUtc.
        /// </summary>
        public TimeSpan TokenTimeToLive => this.ExpiresUtc - this.CreatedUtc;
        public string Publisher { get; set; }
        public string ConnectionString { get; set; }
        public int ParitionCount { get; set; }

        /// <summary>
        /// Reads the current UTC clock each time, so it can flip without any setter; equal times
        /// already count as expired.
        /// </summary>
        public bool HasExpired => DateTime.UtcNow >= this.ExpiresUtc;

        public int Priority { get; set; }

        /// <summary>Displays the token for debug purposes.</summary>
        /// <returns>String identifying the token</returns>
        public override string ToString()
        {
            // Pipe-separated in a fixed order; null members render as empty fields.
            return $"{this.RuleName}|{this.NamespaceUrl}|{this.EventHubName}|{this.EventHubKey}|{this.ExpiresUtc:yyyy-MM-dd HH:mm:ss.fff}|{this.Token}|{this.Publisher}|{this.ParitionCount}|{this.ConnectionString}";
        }
        public string GetClientResponseURL { get; set; } = null;
        public string TargetApi { get; set; } = null;

    }
}
