/*
 * Plain settings bag, filled by deserializing applicationSettings.json in the certificate checks.
 */
namespace Torritix.DordeTor.Client.SecurityHelper
{
    public class AppSettingConfig
    {
        /// <summary>
        /// Compared with PROD ignoring case; any other value, null included, selects the
        /// non-production domain and common-name lists.
        /// </summary>
        public string Build { get; set; }

        public string Project { get; set; }

        public string Version { get; set; }

        public int SchedulerIntervalInMinutes { get; set; }

        public string EnableWebRequestLogging { get; set; }

        public string UseSecurityToken { get; set; }

        public string HostName { get; set; }

        public string Port { get; set; }

        public int WorkflowJobFrequency { get; set; }
    }
}
