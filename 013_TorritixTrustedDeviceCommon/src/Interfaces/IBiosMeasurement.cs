/*
 * Declares BIOS measurement that callers open, measure and close, with Close from ICommon and
 * Dispose from IDisposable.
 */
using Torritix.TrustedDevice.Common.DataObjects;
using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosMeasurement : ICommon, IDisposable
    {
        void Open();
        int GetApiVersion();

        /// <summary>
        /// Gives back four results through out parameters: the hash size, key-and-nonce bytes,
        /// region data and a tag, produced from the RSA key and additional data passed in.
        /// </summary>
        void MeasureBios(
               ulong baseAddress,
               List<BiosRegionDescriptor> ranges,
               MapHashType hashAlg,
               byte[] rsaModulus,
               byte[] rsaExponent,
               byte[] aad,
               out uint hashSize,
               out byte[] encryptedKeyAndNonce,
               out byte[] regionData,
               out byte[] tag);

        List<MeasureResult> MeasureBiosMultiple(IBiosInformationResponseList biosInfoRspList, List<byte[]> aadList, byte[] rsaModulus, byte[] rsaExponent);
    }
}
