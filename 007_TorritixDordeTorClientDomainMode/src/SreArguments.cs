namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Contains information about current progress about software scan.
    /// </summary>
    public class SreArguments : IArguments
    {
        /// <summary>
        /// SreResponseData object containing information about software scan.
        /// </summary>
        public SreResponseData SreResponseData { get; set; }

        /// <summary>
        /// ErrorDetails object containing information about error.
        /// </summary>
        public ErrorDetails ErrorDetails { get; set; }
    }
}
