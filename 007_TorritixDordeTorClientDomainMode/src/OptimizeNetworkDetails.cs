using System;

namespace Torritix.DordeTor.Client.DomainModel
{
  /// <summary>
  /// Represents the details of a network optimization available in the system.
  /// </summary>
  [Serializable]
  public class OptimizeNetworkDetails
  {
    /// <summary>
    /// Gets or sets Record ID.
    /// </summary>
    public virtual long RecordId { get; protected set; }

    /// <summary>
    /// Gets or sets ID.
    /// </summary>
    public virtual string ID { get; set; }

    /// <summary>
    /// Gets or sets Description.
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    /// Gets or sets Count.
    /// </summary>
    public virtual long Count { get; set; }

    /// <summary>
    /// Gets or sets OptimizationsAvailable.
    /// </summary>
    public virtual long OptimizationsAvailable { get; set; }

    /// <summary>
    /// Gets or sets OptimizationsDone.
    /// </summary>
    public virtual long OptimizationsDone { get; set; }

    /// <summary>
    /// Gets or sets OptimizeNetwork Object. 
    /// </summary>
    public virtual OptimizeNetwork OptimizeNetwork { get; set; }

    /// <summary>
    /// Gets or sets Modification Time
    /// </summary>
    public virtual long ModifiedTime { get; set; }
  }
}
