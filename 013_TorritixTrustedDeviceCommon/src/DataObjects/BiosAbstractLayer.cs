using Torritix.TrustedDevice.Common.Interfaces;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// BIOS Abstraction Layer definition for getting the device BIOS information.
    /// </summary>
    public class BiosAbstractLayer : IBiosAbstractLayer
    {
        #region Variables

        /// <summary>
        /// Log helper.
        /// </summary>
        private readonly ILogHelper _log;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets service tag.
        /// </summary>
        public string ServiceTag { get; set; }

        /// <summary>
        /// Gets or sets hardware Id.
        /// </summary>
        public string HardwareId { get; set; }

        /// <summary>
        /// Gets or sets TimeStamp
        /// </summary>
        public string TimeStamp { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BiosAbstractLayer" /> class.
        /// </summary>
        /// <param name="log">Log helper.</param>
        public BiosAbstractLayer(ILogHelper log)
        {
            // The log is not checked here; a null one only fails when RetrievePublicKeyInfo writes
            // its first debug line.
            _log = log;
        }

        #endregion

        /// <summary>
        /// Public key information is extracted and returned from the BIOS information response. 
        /// </summary>
        /// <param name="pem">Public key in PEM format.</param>
        /// <param name="publicKeyHash">Public key hash is extracted from the response.</param>
        /// <param name="publicKeyRsaParams">Public key in RSA parameters is extracted from the response</param>
        public void RetrievePublicKeyInfo(string pem, out string publicKeyHash, out RSAParameters publicKeyRsaParams)
        {
            _log.LogDebug("BiosAbstractLayer: Extracting RSA public key information from BIOS information response");
            using (TextReader reader = new StringReader(pem))
            {
                PemReader pemReader = new PemReader(reader);
                // The PEM must hold a bare public key: a certificate or key pair comes back as
                // another type and this cast throws. A null pem fails earlier, in the
                // StringReader.
                AsymmetricKeyParameter publicKey = (AsymmetricKeyParameter)pemReader.ReadObject();
                pemReader.Reader.Close();

                // Re-encoding as SubjectPublicKeyInfo DER makes the hash depend on the key alone,
                // not on which PEM form carried it.
                SubjectPublicKeyInfo subPubKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey);

                // Get Public Key Hash
                publicKeyHash = GetKeyHash(subPubKeyInfo.GetDerEncoded());

                // Get Public key in RSA params
                publicKeyRsaParams = DotNetUtilities.ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)publicKey);
            }
        }

        /// <summary>
        /// The SHA-256 digest of the key.
        /// </summary>
        /// <param name="key">DER encoded RSA public key.</param>
        /// <returns>A Base64url representation of the SHA256 of the public key.</returns>
        private static string GetKeyHash(byte[] key)
        {
            TorritixSha256 sha256 = new TorritixSha256();
            // Base64url uses '-' and '_' in place of '+' and '/', so this hash is read back with
            // Base64Url, not Convert, in GetPopulatedAdditionAuthData.
            return Jose.Base64Url.Encode(sha256.Hash(key));
        }

        /// <summary>
        /// Gets the AAP data that will be passed to the EL3 Firmware.
        /// </summary>
        /// <param name="imageId">ImageId returned in response from BIOS.</param>
        /// <param name="biosVersion">Bios running version.</param>
        /// <param name="serviceTag">ServiceTag of the system.</param>
        /// <param name="hardwareId">HardwareID of the system.</param>
        /// <param name="apiVersion">BiosApiVersion provided by BIOS.</param>
        /// <param name="additionalAuthData">Additional AuthData provided by BIOS.</param>
        /// <param name="publicKeyHash">PublicKeyHash of the request.</param>
        /// <param name="requestBuildTimeStamp">RequestBuild TimeStamp.</param>
        /// <param name="biosId">Bios Id.</param>
        /// <returns>Byte Array of AAP data.</returns>
        public byte[] GetPopulatedAdditionAuthData(string imageId, string biosVersion, string serviceTag, string hardwareId, int apiVersion, string additionalAuthData, string publicKeyHash, string requestBuildTimeStamp, int biosId)
        {
            // [AdditionalAuthData][PublicKeyHash][ImageID][BIOSVersion][HardwareID][ServiceTag][APIVersion][BuildTimestamp][ BIOSID]
            byte[] additionalAuthDataByteArray = Convert.FromBase64String(additionalAuthData);
            // The two decoders differ: additionalAuthData is standard Base64 and publicKeyHash is
            // Base64url, and giving either to the other decoder can throw FormatException.
            byte[] publicKeyHashByteArray = Jose.Base64Url.Decode(publicKeyHash);
            byte[] imageIdByteArray = Encoding.UTF8.GetBytes(imageId);
            byte[] biosVersionByteArray = Encoding.UTF8.GetBytes(biosVersion);
            byte[] serviceTagByteArray = Encoding.UTF8.GetBytes(serviceTag);
            byte[] hardwareIdByteArray = Encoding.UTF8.GetBytes(hardwareId);
            // Invariant culture keeps the digits plain ASCII, so apiVersion 3 and biosId 1024 add
            // 1 and 4 bytes whatever the machine's culture.
            byte[] apiVersionByteArray = Encoding.UTF8.GetBytes(apiVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
            byte[] requestBuildTimeStampByteArray = Encoding.UTF8.GetBytes(requestBuildTimeStamp);
            byte[] biosIdByteArray = Encoding.UTF8.GetBytes(biosId.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Fields are joined with no separators or lengths, so this order must match the
            // reader's; HardwareID comes before ServiceTag, unlike the parameter order. Any null
            // string argument throws before this point.
            return CombineArrays(additionalAuthDataByteArray,     // AdditionalAuthData
                                publicKeyHashByteArray,           // PublicKeyHash
                                imageIdByteArray,                 // ImageID
                                biosVersionByteArray,             // BIOSVersion
                                hardwareIdByteArray,              // HardwareID
                                serviceTagByteArray,              // ServiceTag
                                apiVersionByteArray,              // API version
                                requestBuildTimeStampByteArray,   // BuildTimestamp
                                biosIdByteArray);                 // BIOSID
        }

        /// <summary>
        /// Combine the arrays.
        /// </summary>
        /// <typeparam name="T">Types of arrays.</typeparam>
        /// <param name="arrays">Arrays of values.</param>
        /// <returns>Combined arrays.</returns>
        private static T[] CombineArrays<T>(params T[][] arrays)
        {
            // LINQ Sum is checked, so a total length above int.MaxValue throws OverflowException;
            // a null inner array throws here too.
            T[] rv = new T[arrays.Select(arr => arr.Length).Sum()];
            int offset = 0;
            foreach (T[] array in arrays)
            {
                // Each copy starts where the previous one ended and empty arrays add nothing, e.g.
                // lengths 5, 0, 3 give offsets 0, 5, 5 and 8 bytes in all.
                array.CopyTo(rv, offset);
                offset += array.Length;
            }
            return rv;
        }
    }
}
