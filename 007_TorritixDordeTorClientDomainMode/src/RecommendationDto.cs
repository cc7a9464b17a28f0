/*
 * Holds a set of filtered alerts together with the batch, token, registration, device and policy
 * fields that go with them. It only carries data and has no behavior.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
  public class RecommendationDto
  {
    /// <summary>
    /// returns FilteredAlerts
    /// </summary>
    public IEnumerable<AlertDetails> FilteredAlerts { get; set; }

    public string BatchId { get; set; }

    public string AccessToken { get; set; }

    public bool IsTdAccount { get; set; }

    public string RegistrationId { get; set; }

    public DeviceDetails Device { get; set; }

    public string FusId { get; set; }

    public bool IsAnonymousUpload { get; set; }

    public string PolicyVersion { get; set; }

    /// <summary>
    /// Both SignedTag and Timestamp are plain strings, and this class applies no format or
    /// validation to them.
    /// </summary>
    public string SignedTag { get; set; }

    public string Timestamp { get; set; }
  }
}
