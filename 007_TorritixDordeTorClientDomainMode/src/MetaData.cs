/*
 * Routing data for one message: sequence number, source and target client, version, message type,
 * acknowledgment flag and session signature.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class MetaData
    {
        public int SequenceNumber { get; set; }
        public EClientSource Source { get; set; }
        public EClientSource Target { get; set; }
        public string Version { get; set; }
        public EMessageType MessageType { get; set; }
        public bool AckRequired { get; set; }
        public string SessionSignature { get; set; }
    }
}
