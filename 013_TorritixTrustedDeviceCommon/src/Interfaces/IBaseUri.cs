namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Picks the BIOS verification server; an index override skips the registry.
    /// </summary>
    public interface IBaseUri
    {
        int? IndexOverride { set; }

        IBVServer GetServer();
    }
}
