/*
 * Returns a migration precheck result through IResponseData: success and status flags, error type,
 * category and display code, a list of applications, and network names.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class PrecheckMigrationResponseData : IResponseData
    {
        public bool Success { get; set; }
        public string NetworkName { get; set; }
        public bool Status { get; set; }
        public EErrorType ErrorType { get; set; }
        public ECdmErrorCategory ErrorCategory { get; set; }
        public string DisplayErrorCode { get; set; }
        public List<string> ApplicationsList { get; set; }
        public string Network { get; set; }
        public bool PrecheckStatus { get; set; }
    }
}
