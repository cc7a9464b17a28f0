using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
  /// <summary>
  /// Represents response for PUP API call.
  /// </summary>
  [Serializable]
  public class PupGroup
  {
    /// <summary>
    /// PUP Group Name
    /// </summary>
    public String Name { get; set; }

    /// <summary>
    /// File paths of all detected PUP items in this group
    /// </summary>
    public List<string> Path { get; set; }

    /// <summary>
    /// Threat Type of this Threat
    /// </summary>
    public EThreatType ThreatType { get; set; }

    /// <summary>
    /// PUP status
    /// </summary>
    public bool Status { get; set; }

    /// <summary>
    /// Identified Time
    /// </summary>
    public string IdentifiedTime { get; set; }

    /// <summary>
    /// Safelisted Time
    /// </summary>
    public string SafelistedTime { get; set; }
  }

  /// <summary>
  /// Represents response for PUP API call.
  /// </summary>
  [Serializable]
  public class PupFixAvailable
  {
    /// <summary>
    /// Available Groups
    /// </summary>
    public List<PupGroup> Group { get; set; }
  }
}
