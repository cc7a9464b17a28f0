using System;

namespace Torritix.DordeTor.Client.DomainModel.AddLogger
{
    /// <summary>
    /// Contains remote command info for a given remote command
    /// </summary>
    [System.Serializable]
    public class RemoteCommandStateInfo
    {
        /// <summary>
        /// Torritix Technologies Version Number
        /// </summary>
        public string DtVersion { get; set; }

        /// <summary>
        /// Command name for remote command
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// Command Source for remote command
        /// </summary>
        public string CommandSource { get; set; }

        /// <summary>
        /// Command StatusCode for remote command
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// File token to  upload push state diagnostics by DCI
        /// </summary>
        public string FileToken { get; set; }
        /// <summary>
        /// The time of when the toolkit started to process the command (UTC time)
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// The time of when the toolkit completed to process the command (UTC time)
        /// </summary>
        public string EndTime { get; set; }
    }
}
