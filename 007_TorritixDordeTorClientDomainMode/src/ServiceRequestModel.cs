/*
 * Two request data holders share service tag, TenatiD, token and device fields. The case request
 * adds a reason and a primary contact, and the alert request adds FusId and an anonymous-upload
 * flag.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
  public class CaseRequestDto
  {
    public string ServiceTag { get; set; }

    public string TenatiD { get; set; }

    public string JWTToken { get; set; }

    public string Reason { get; set; }

    public DeviceDetails DeviceDetails { get; set; }

    public CustomerContact PrimaryContact { get; set; }
  }

  public class AlertRequest
  {
    public string ServiceTag { get; set; }
    public string TenatiD { get; set; }
    /// <summary>
    /// The token is kept as a raw string, and this class does no parsing or expiry check on it.
    /// </summary>
    public string JWTToken { get; set; } 
    public string FusId { get; set; }
    public DeviceDetails DeviceDetails { get; set; }
    public bool IsAnonymousUpload { get; set; }
  }
}
