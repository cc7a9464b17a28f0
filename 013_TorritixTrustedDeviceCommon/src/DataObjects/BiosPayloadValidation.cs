/*
 * Checks an RSA signature over a Base64 payload against the public key in a Base64 DER
 * certificate, with the padding and hash picked by name. Bad Base64, an unknown name, a
 * certificate that fails to load and a signature that does not match all end in false rather than
 * an exception.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using System.Security.Cryptography;
using System;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    public class BiosPayloadValidation : IBiosValidate
    {
        public bool ValidatePayload(string sigValue, string b64Payload, string sigX509,
            string sigPadding, string sigAlg)
        {
            try
            {
                byte[] payload = Convert.FromBase64String(b64Payload);
                byte[] sig = Convert.FromBase64String(sigValue);
                byte[] certBytes = Convert.FromBase64String(sigX509);

                RSASignaturePadding padding;
                // Names are compared case-insensitively, so "PSS" matches. Any other name throws
                // NotSupportedException, which the catch below turns into false.
                if (sigPadding.Equals("pss", StringComparison.OrdinalIgnoreCase))
                {
                    padding = RSASignaturePadding.Pss;
                }
                else if (sigPadding.Equals("pkcs1", StringComparison.OrdinalIgnoreCase))
                {
                    padding = RSASignaturePadding.Pkcs1;
                }
                else
                {
                    throw new NotSupportedException("sigPadding");
                }

                HashAlgorithmName algorithm;
                if (sigAlg.Equals("sha256", StringComparison.OrdinalIgnoreCase))
                {
                    algorithm = HashAlgorithmName.SHA256;
                }
                else if (sigAlg.Equals("sha512", StringComparison.OrdinalIgnoreCase))
                {
                    algorithm = HashAlgorithmName.SHA512;
                }
                else if (sigAlg.Equals("sha384", StringComparison.OrdinalIgnoreCase))
                {
                    algorithm = HashAlgorithmName.SHA384;
                }
                else
                {
                    throw new NotSupportedException("sigAlg");
                }

                using (X509Certificate2 cert = X509CertificateLoader.LoadCertificate(certBytes))
                {
                    using RSA fromCert = cert.GetRSAPublicKey();
                    using (RSA key = RSA.Create())
                    {
                        // Passing false exports only the public modulus and exponent. These go
                        // into a fresh RSA instance, which does the check.
                        var keyParams = fromCert.ExportParameters(false);
                        key.ImportParameters(keyParams);

                        return key.VerifyData(payload, sig, algorithm, padding);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached only after an exception was caught, because every path through the try
            // returns or throws.
            return false;
        }
    }
}
