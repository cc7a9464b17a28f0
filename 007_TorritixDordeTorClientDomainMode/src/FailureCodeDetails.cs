namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the failure codes and error messages at client side
    /// </summary>
    public class FailureCodeDetails
    {
        /// <summary>
        /// Gets or sets the failure code
        /// </summary>
        public int FailureCode { get; set; }

        /// <summary>
        /// Gets or sets the failure error message
        /// </summary>
        public string ErrorDetails { get; set; }

        /// <summary>
        /// Gets or sets the error code that is displayed to customer
        /// </summary>
        public string DisplayErrorCode { get; set; }

        /// <summary>
        /// Gets or sets whether the error is in-repo error
        /// </summary>
        public bool Status { get; set; } = true;
    }
}
