using System;

namespace Torritix.DordeTor.Client.DomainModel
{
  /// <summary>
  /// Represents the OS Recovery initialization information.
  /// </summary>
  [Serializable]
  public class OsRecoveryInitializationResponse
  {
    /// <summary>
    /// OS recovery initialization information container.
    /// </summary>
    public OsRecoveryUserSelectedSettings OsRecoveryUserSelectedSettings { get; set; }
  }
}
