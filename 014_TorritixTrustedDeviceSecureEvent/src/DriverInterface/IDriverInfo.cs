/*
 * Declares a contract that exposes a single byte-array key property.
 */
namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface;

public interface IDriverInfo
{
    byte[] CommKey { get; }
}
