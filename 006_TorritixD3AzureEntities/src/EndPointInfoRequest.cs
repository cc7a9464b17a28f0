/*
 * Extends the entropy and client ID request with geography and client version.
 */
namespace Torritix.D3.Azure.Entities
{
    public class EndPointInfoRequest :SecurityRequest
    {
        public string GeoID { get; set; }
        public string ClientVersion { get; set; }
    }
}
