namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// State data
    /// </summary>
    public class State
    {
        /// <summary>
        /// State code
        /// </summary>
        public string Code { get; set; }      

        /// <summary>
        /// State description
        /// </summary>
        public string Description { get; set; }
    }
}
