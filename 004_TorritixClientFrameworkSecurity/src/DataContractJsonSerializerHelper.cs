using System.Runtime.Serialization.Json;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Builds the serializers that the Serialize and Deserialize extensions take.
/// </summary>
internal static class DataContractJsonSerializerHelper
{
    internal static DataContractJsonSerializer Create<T>() where T : ITrustedSerializableData
    {
        return new DataContractJsonSerializer(typeof(T));
    }
}
