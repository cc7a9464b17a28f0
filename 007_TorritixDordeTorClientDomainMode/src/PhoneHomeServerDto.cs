namespace Torritix.DordeTor.Client.DomainModel
{
  /// <summary>
  /// Actual DTO to server.
  /// </summary>
  public class PhoneHomeServerDto
  {
    /// <summary>
    /// primary customer contact.
    /// </summary>
    public CustomerContact PrimaryContact { get; set; }

    /// <summary>
    /// secondary customer contact.
    /// </summary>
    public CustomerContact SecondaryContact { get; set; }
  }
}
