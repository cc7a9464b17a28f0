/*
 * Reports a registration update result: friendly name, string status code, success flag and
 * connection string.
 */
namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    public class UpdateRegistrationResponse
    {
        public string CrmFriendlyName { get; set; }
        public string StatusCode { get; set; }
        public bool IsSuccess { get; set; }
        public string ConnectionString { get; set; }
    }
}
