namespace Torritix.Client.Framework.Security;

/// <summary>
/// Marks a type that the JSON deserializer extensions may build from text.
/// </summary>
internal interface ITrustedSerializableData
{
}
