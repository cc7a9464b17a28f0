using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Status and JobId are returned together so a caller can match the cancel result to its job.
    /// </summary>
    [Serializable]
    public class PcDrCancelJobData : IResponseData
    {
        /// <summary>
        /// Represents whether job was cancelled or not
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Represents jobid which was cancelled
        /// </summary>
        public string JobId { get; set; }
    }
}
