using Torritix.TrustedDevice.PolicyManager.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog.StaticPolicy
{
    /// <summary>
    /// Only the size and age limits are exposed, since the rest is hidden behind the policy object.
    /// </summary>
    public interface ISecureEventLogPolicy : IPolicyObject
    {
        // Need this public interface for inspecting the MaxFileSizeInBytes
        // because this goes through serialization and deserialization
        // to the config file; hence, need typesafe skinny interface. 
        int MaxFileSizeInBytes { get; }

        // Need this public interface for inspecting the MaxAgeInMinutes
        // because this goes through serialization and deserialization
        // to the config file; hence, need typesafe skinny interface. 
        int MaxAgeInMinutes { get; }         
    }
}
