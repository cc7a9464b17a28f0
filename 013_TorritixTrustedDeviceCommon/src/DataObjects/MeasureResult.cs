namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The result of one BIOS measurement (IBiosMeasurement.MeasureBiosMultiple).
    /// </summary>
    public class MeasureResult
    {
    }
}
