using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Torritix.Client.Framework.Security;

/// <summary> The Data Contract Json serializer extensions. </summary>
internal static class DataContractJsonSerializerExtensions
{
    /// <summary> Serializes. </summary>
    /// <param name="serializer"> The serializer. </param>
    /// <param name="data"> The data. </param>
    /// <returns> A string. </returns>
    internal static string Serialize(this DataContractJsonSerializer serializer, object data)
    {
        using var stream = new MemoryStream();
        try
        {
            serializer.WriteObject(stream, data);
        }
        catch (Exception ex)
        {
            // Any write failure is rewrapped, so callers only see SerializationException.
            throw new SerializationException(@"Failed to serialize json", ex);
        }

        // DataContractJsonSerializer escapes '/' as "\/". Both forms parse to the same string;
        // this yields the plainer output.
        return Encoding.UTF8.GetString(stream.ToArray())
            .Replace("\\/", "/");
    }

    /// <summary> Deserializes. </summary>
    /// <typeparam name="T">Type of object to deserialize from the data string parameter</typeparam>
    /// <param name="serializer"> The serializer. </param>
    /// <param name="data"> The data. </param>
    /// <returns> A T. </returns>
    internal static T Deserialize<T>(this DataContractJsonSerializer serializer, string data) where T : ITrustedSerializableData
    {
        if (data == null)
        {
            throw new ArgumentNullException(nameof(data), @"data argument is null");
        }
        if (string.IsNullOrWhiteSpace(data))
        {
            // Blank input also throws ArgumentNullException, not ArgumentException.
            throw new ArgumentNullException(nameof(data), @"data argument is invalid");
        }
        using var stream = new MemoryStream(Encoding.UTF8.GetBytes(data));
        object? result = null;
        try
        {
            result = serializer.ReadObject(stream);
        }
        catch (Exception ex)
        {
            throw new SerializationException($@"Failed to deserialize json", ex);
        }
        // If the serializer was built for another type, this cast throws InvalidCastException
        // outside the wrapping above.
        return (T)result;
    }
}
