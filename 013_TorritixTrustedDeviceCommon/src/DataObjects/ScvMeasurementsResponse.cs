namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The server's secured-component answer (IScvDataInfo).
    /// </summary>
    public class ScvMeasurementsResponse
    {
    }
}
