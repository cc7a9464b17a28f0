namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Error result returned by a migration API. FailureCode holds only the number.
    /// DisplayErrorCode holds CATEGORY_FAILURECODE for the error page, so the two must be kept
    /// consistent whenever either is set. IsSuccess reports whether the operation succeeded. Status
    /// is separate and says whether the current connection can resume or must start a new
    /// destination.
    /// </summary>
    public class ErrorDetailsData : IResponseData
    {
    	/// <summary>
		/// Gets or sets FailureCode (Without Category Identifier) associated with the error to the client using the API
		/// </summary>
        public int FailureCode { get; set; }

        /// <summary>
        /// Gets or sets ErrorCategory associated with the FailureCode
        /// </summary>
        public string ErrorCategory { get; set; }

        /// <summary>
        /// Gets or sets Description associated with the FailureCode
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets whether the error is recoverable
        /// </summary>
        public bool Recoverable { get; set; }

        /// <summary>
        /// Gets or sets what source pc model is migrated
        /// </summary>
        public string SourcePCModel { get; set; }

        /// <summary>
        /// Gets or sets the error code (with Category Identifier) displayed to the user in Error details page. Contains CATEGORY_FAILURECODE
        /// </summary>
        public string DisplayErrorCode { get; set; }

        /// <summary>
        /// Gets or sets wifi name
        /// </summary>
        public string WifiName { get; set; }

        /// <summary>
        /// Gets or sets wifi type
        /// </summary>
        public string WifiType { get; set; }

        /// <summary>
        /// Gets or sets lan name
        /// </summary>
        public string LanName { get; set; }

        /// <summary>
        /// Gets or sets lan type
        /// </summary>
        public string LanType { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the operation was successful or not
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets ErrorCategorySource - Component related information
        /// </summary>
        public ErrorCategorySource ErrorCategorySource { get; set; }

        /// <summary>
        /// Gets or sets whether current init connection can resume or create a new dest.
        /// </summary>
        public bool Status { get; set; }
    }
}
