using System;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.DordeTor.Client.DomainModel.Registration.Args
{
    /// <summary>
    /// Registration status change information event argument.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "Event Arguments without any possible logic")]
    public class RegistrationStatusChangeInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the host name id.
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Indicates if registration status change is successful or not.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Registration status change old status code.
        /// </summary>
        public string OldStatusCode { get; set; }

        /// <summary>
        /// Registration status change status code.
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// Registration status change status message.
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Registration new tenant id.
        /// </summary>
        public string NewTenantId { get; set; }

        /// <summary>
        /// Registration old tenant id.
        /// </summary>
        public string OldTenantId { get; set; }

        /// <summary>
        /// Indicates whether application is in anonymous or non anonymous mode.
        /// </summary>
        public bool IsAnonymous { get; set; }
    }
}
