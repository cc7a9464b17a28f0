using System;

namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    /// <summary>
    /// Marked serializable so instances can be passed through binary or remoting serializers;
    /// CreatedOn and LastUpdated are nullable because the service may omit them.
    /// </summary>
    [Serializable]
    public class FileUploadInfoDetails
    {
        /// <summary>
        /// Gets or sets  
        /// The Id of file uploaded.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets
        /// The token id for the file uploaded.
        /// </summary>
        public string FileTokenId { get; set; }

        /// <summary>
        /// Gets or sets
        /// The created date of the file uploaded.
        /// </summary>
        public long? CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets
        /// The last update date of the file uploaded.
        /// </summary>
        public long? LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets
        /// The status of the file uploaded.
        /// </summary>
        public EFileUploadStatus Status { get; set; }
    }
}
