/*
 * Contract for a signing key pair that is opened or created by name in secure storage. It exposes
 * the public and private keys and returns a byte array form through GetBytes.
 */
using System;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SelCrypt.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface ISigningKey : IDisposable
    {
        void Open(ISecureStorage storage, string name);

        void Create(ISecureStorage storage, string name);

        BcryptRsaKey PublicKey { get; }

        BcryptRsaKey PrivateKey { get; }

        byte[] GetBytes();
    }
}
