/*
 * Message envelope with an ID, status flag and command name; ErrorDetails is untyped, and Message
 * and Progress are loosely typed key-value maps.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class MessageHeader
    {
        public string MessageID { get; set; }
        public bool Status { get; set; }
        public string Command { get; set; }
        public object ErrorDetails { get; set; }
        public Dictionary<string, object> Message { get; set; }
        public Dictionary<string, object> Progress { get; set; }
    }
}
