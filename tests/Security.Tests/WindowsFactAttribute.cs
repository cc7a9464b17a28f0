using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A test that calls Windows itself (registry, WinTrust, ACLs, DPAPI, pipes...); skipped elsewhere
    /// with the reason it needs Windows.
    /// </summary>
    public sealed class WindowsFactAttribute : FactAttribute
    {
        public WindowsFactAttribute(string reason)
        {
            if (!OperatingSystem.IsWindows())
            {
                Skip = "needs Windows: " + reason;
            }
        }
    }
}
