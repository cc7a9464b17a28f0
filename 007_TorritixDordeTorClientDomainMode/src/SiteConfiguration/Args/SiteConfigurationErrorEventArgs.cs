using System;

namespace Torritix.DordeTor.Client.DomainModel.SiteConfiguration.Args
{
    /// <summary>
    /// Represents the arguments that are supplied when the site configuration job fails.
    /// </summary>
    public class SiteConfigurationErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error code for the failed job.
        /// </summary>
        public SiteConfigurationErrorCodes SiteConfigurationErrorCode { get; set; }
    }
}
