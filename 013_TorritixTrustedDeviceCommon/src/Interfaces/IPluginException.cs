/*
 * Carries plugin and function names, with GetObjectData matching the ISerializable signature for
 * serialization.
 */
using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IPluginException
    {
        string PluginName { get; set; }
        string FunctionName { get; set; }

        void GetObjectData(SerializationInfo info, StreamingContext context);
    }
}
