namespace Torritix.Client.Framework.Security;

/// <summary>
/// Result codes shared by the verifiers.
/// </summary>
internal static class Constants
{
    public const int E_SUCCESS = 0;
}
