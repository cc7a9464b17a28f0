namespace Torritix.DordeTor.Client.SecurityHelper
{
  /// <summary>
  /// Receives the tick count of the last input event.
  /// </summary>
  internal struct LASTINPUTINFO
  {
    /// <summary>
    /// Field order and uint sizes must match the native layout; callers set cbSize before each
    /// call.
    /// </summary>
    public uint cbSize;
    public uint dwTime;
  }
}
