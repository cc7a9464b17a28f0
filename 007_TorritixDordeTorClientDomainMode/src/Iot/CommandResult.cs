using System;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Result of one remote command, as reported back to the portal.
    /// </summary>
    [Serializable]
    public class CommandResult
    {
        public string CommandName { get; set; }

        public string MessageId { get; set; }

        public string StatusCode { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
    }
}
