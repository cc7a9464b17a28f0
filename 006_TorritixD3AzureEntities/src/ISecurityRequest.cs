/*
 * Contract for requests carrying an entropy value and a client identifier.
 */
namespace Torritix.D3.Azure.Entities
{
    public interface ISecurityRequest
    {
        string Entropy { get; set; }

        string ClientID { get; set; }
    }
}
