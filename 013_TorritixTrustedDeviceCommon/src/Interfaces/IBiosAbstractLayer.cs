/*
 * Contract that turns a PEM key into a hash string and RSAParameters, and packs image, BIOS,
 * device and key-hash fields into additional authenticated data bytes.
 */
using System.Security.Cryptography;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosAbstractLayer
    {
        string TimeStamp { get; set; }
        string ServiceTag { get; set; }
        string HardwareId { get; set; }

        void RetrievePublicKeyInfo(string pem, out string publicKeyHash, out RSAParameters publicKeyRsaParams);

        /// <summary>
        /// Its publicKeyHash parameter shares the name of RetrievePublicKeyInfo's output.
        /// </summary>
        byte[] GetPopulatedAdditionAuthData(string imageId, string biosVersion, string serviceTag, string hardwareId,
            int apiVersion, string additionalAuthData, string publicKeyHash, string requestBuildTimeStamp, int biosId);
    }
}
