namespace Torritix.TrustedDevice.SecureEventLog.Interfaces;

/// <summary>
/// CorruptedEventFileEventHandler
/// </summary>
/// <param name="sender">Sender</param>
/// <param name="args">args</param>
public delegate void CorruptedEventFileHandlerEventHandler(object sender, CorruptedEventFileEventArgs args);
