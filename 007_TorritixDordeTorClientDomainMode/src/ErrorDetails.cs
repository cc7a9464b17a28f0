namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// ErrorNumber (string) and Code (int) are stored separately. Nothing here keeps them
    /// consistent.
    /// </summary>
    public class ErrorDetails
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets Error number
        /// </summary>
        public string ErrorNumber { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the error code
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets whether recovery is applicable
        /// </summary>
        public bool Recovery { get; set; }

        #endregion
    }
}
