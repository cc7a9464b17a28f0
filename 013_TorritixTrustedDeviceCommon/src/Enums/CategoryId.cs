namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// Backed by short, so values must fit in 16 bits.
    /// </summary>
    public enum CategoryId : short
    {
        UnknownCategory = 0,
        UtilityMsgCategory = 1,
        ImageCaptureCategory = 2,
        IndicatorsOfAttack = 3, // Used by the BIOS in immediate reporting of firewall events.
    }
}
