/*
 * Holds a JSON web token, service tag and TOTP-encrypted password for a request.
 */
namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    public class PasswordRequestCriteria
    {
        public string JsonWebToken { get; set; }
        public string ServiceTag { get; set; }
        public string TotpEncryptedPassword { get; set; }
    }
}
