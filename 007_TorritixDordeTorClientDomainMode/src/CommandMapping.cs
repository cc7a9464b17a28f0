namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class has all the command details including the command name
    /// and its associated message id
    /// </summary>
    public class CommandMapping: ICommandMapping
    {
        /// <summary>
        /// Gets or sets command name
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// Gets or sets message id
        /// </summary>
        public string MessageID { get; set; }
    }
}
