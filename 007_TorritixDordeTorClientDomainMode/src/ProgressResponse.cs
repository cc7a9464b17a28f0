namespace Torritix.DordeTor.Client.DomainModel
{

    /// <summary>
    /// Response data contract representing the progress
    /// </summary>
    public class ProgressResponse
    {
        /// <summary>
        /// Returns the ErrorDetails
        /// </summary>
        public ErrorDetails ErrorDetails { get; set; }

        /// <summary>
        /// Returns the progress data
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// Specifies the DataModel
        /// </summary>
        public IResponseData Data { get; set; }
    }
}
