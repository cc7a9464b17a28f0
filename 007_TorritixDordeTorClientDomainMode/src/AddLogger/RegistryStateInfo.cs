using System;

namespace Torritix.DordeTor.Client.DomainModel.AddLogger
{
    /// <summary>
    /// Holds the registry state of the toolkit
    /// </summary>
    [Serializable]
    public class RegistryStateInfo
    {
        /// <summary>
        /// Last action guid
        /// </summary>
        public string InstanceID { get; set; }

        /// <summary>
        /// The time of the last action (UTC time)
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// The last action status code
        /// </summary>
        public string StatusCode { get; set; }
    }
}
