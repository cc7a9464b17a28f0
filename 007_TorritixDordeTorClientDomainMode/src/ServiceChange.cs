/*
 * Pairs a service name with its status string.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class ServiceChange
    {
        public string ServiceName { get; set; }
        public string ServiceStatus { get; set; }
    }
}
