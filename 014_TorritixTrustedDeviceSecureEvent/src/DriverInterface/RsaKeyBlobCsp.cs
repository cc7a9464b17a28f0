/*
 * Pairs a PublicKeyBlobCsp header with a BcryptRsaKey and serializes them back to back, header
 * first. An instance is built either from raw blob bytes or from .NET RSAParameters; in both cases
 * KeyBlob keeps its default value.
 */
using System;
using System.Security.Cryptography;
using NativeMethods = Torritix.TrustedDevice.SecureEventLog.DriverInterface.CngKeyNative;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    public class RsaKeyBlobCsp : IDriverInterfaceObject
    {
        public PublicKeyBlobCsp KeyBlob { get; set; } = new PublicKeyBlobCsp(CspBlobType.PublicKeyBlob, 4, CspAlgId.RsaKeyX);
        public BcryptRsaKey RsaKey { get; set; } = new BcryptRsaKey();

        public RsaKeyBlobCsp(byte[] blob)
        {
            // If the first three bytes match the tested values, the array is parsed as a bare key
            // blob. Otherwise the first 8 bytes are skipped before parsing. An array shorter than
            // 3 bytes throws IndexOutOfRangeException.
            if (blob[0] == 0x52 && blob[1] == 0x53 && blob[2] == 0x41)
            {
                RsaKey.SetBlob(blob, 0, blob.Length);
            }
            else
            {
                RsaKey.SetBlob(blob, 8, blob.Length - 8);
            }
        }

        public RsaKeyBlobCsp(RSAParameters parms, int bitLength)
        {
            // The magic is chosen from which parameters are present. All arrays are assigned by
            // reference, so later changes or a Dispose on RsaKey affect the caller's RSAParameters
            // arrays.
            RsaKey.Magic = GetRSAKey(parms);
            RsaKey.BitLength = (uint)bitLength;
            RsaKey.Coefficient = parms.InverseQ;
            RsaKey.Exponent1 = parms.DP;
            RsaKey.Exponent2 = parms.DQ;
            RsaKey.Modulus = parms.Modulus;
            RsaKey.Prime1 = parms.P;
            RsaKey.Prime2 = parms.Q;
            RsaKey.PrivateExponent = parms.D;
            RsaKey.PublicExponent = parms.Exponent;

        }

        private uint GetRSAKey(RSAParameters parms)
        {
            // A non-empty DP selects full private and a non-empty P alone selects private.
            // Anything else, including empty arrays, falls back to public.
            if (parms.DP != null && parms.DP.Length > 0)
            {
                return NativeMethods.BCRYPT_RSAFULLPRIVATE_MAGIC;
            }
            else if (parms.P != null && parms.P.Length > 0)
            {
                return NativeMethods.BCRYPT_RSAPRIVATE_MAGIC;
            }
            else
            {
                return NativeMethods.BCRYPT_RSAPUBLIC_MAGIC;
            }
        }

        public byte[] GetBytes()
        {
            // Key bytes start right after the header bytes, at KeyBlob.GetBytesLength().
            byte[] blob = new byte[KeyBlob.GetBytesLength() + RsaKey.GetBytesLength()];
            Array.Copy(KeyBlob.GetBytes(), 0, blob, 0, KeyBlob.GetBytesLength());
            Array.Copy(RsaKey.GetBytes(), 0, blob, KeyBlob.GetBytesLength(), RsaKey.GetBytesLength());
            return blob;
        }

        public int GetBytesLength()
        {
            return KeyBlob.GetBytesLength() + RsaKey.GetBytesLength();
        }
    }
}
