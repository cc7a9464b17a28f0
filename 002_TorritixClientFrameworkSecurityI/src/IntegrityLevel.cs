namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Windows mandatory integrity levels by their label RID. SecureProcess is the secure process
    /// label (S-1-16-28672); SecureProcessLegacy has no Windows constant and takes the free RID
    /// between ProtectedProcess and SecureProcess.
    /// </summary>
    public enum IntegrityLevel
    {
        Untrusted = 0x0000,
        Low = 0x1000,
        Medium = 0x2000,
        MediumPlus = 0x2100,
        High = 0x3000,
        System = 0x4000,
        ProtectedProcess = 0x5000,
        SecureProcessLegacy = 0x6000,
        SecureProcess = 0x7000,
    }
}
