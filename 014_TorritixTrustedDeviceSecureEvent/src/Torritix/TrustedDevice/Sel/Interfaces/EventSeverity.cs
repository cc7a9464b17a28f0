namespace Torritix.TrustedDevice.Sel.Interfaces
{
    /// <summary>
    /// Severity of an event; stored in each record as four bytes.
    /// </summary>
    public enum EventSeverity : uint
    {
        Audit = 1,
        Warning = 2,
        Error = 3
    }
}
