/*
 * Pairs a readable error message with its error code.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class RegistrationError
    {
        public string ErrorMessage { get; set; }

        public string ErrorCode { get; set; }
    }
}
