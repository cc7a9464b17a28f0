/*
 * Holds one parsed log line: line number, timestamp text, entry text and level.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class MessageDetails
    {
        public int LineNo { get; set; }
        public string DateTime { get; set; }
        public string LogEntry { get; set; }
        public string Level { get; set; }
    }
}
