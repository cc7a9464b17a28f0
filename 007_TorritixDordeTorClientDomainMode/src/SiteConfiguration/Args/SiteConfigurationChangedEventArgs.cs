using System;

namespace Torritix.DordeTor.Client.DomainModel.SiteConfiguration.Args
{
    /// <summary>
    /// Represents the arguments that are supplied when there is a change in site configuration.
    /// </summary>
    public class SiteConfigurationChangedEventArgs : EventArgs
    {   
        /// <summary>
        /// Gets the old site configuration.
        /// </summary>
        public SiteConfigurationInfo OldConfiguration { get; set; }

        /// <summary>
        /// Gets the new site configuration.
        /// </summary>
        public SiteConfigurationInfo NewConfiguration { get; set; }
    }
}
