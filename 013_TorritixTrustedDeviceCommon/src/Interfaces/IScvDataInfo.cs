/*
 * Secured component verification result: raw measurement pairs, result, CSR, encrypted passport
 * and the server measurements response, all settable.
 */
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IScvDataInfo : IVerificationResult
    {
        IDictionary<string, string> RawMeasurements { get; set; }
        string ScvResult { get; set; }
        string ScvCsr { get; set; }
        string EncryptedPassport { get; set; }
        ScvMeasurementsResponse ScvMeasurementsResponse { get; set; }
    }
}
