namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The status of a plug-in's primary action (IPrimaryAction, IPrimaryActionCallback).
    /// </summary>
    public class PrimaryActionStatus
    {
    }
}
