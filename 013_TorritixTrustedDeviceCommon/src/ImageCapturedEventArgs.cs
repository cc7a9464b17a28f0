/*
 * Event data for a captured image: its file path, whether it is a new capture, its timestamp, its
 * SHA-256 hash and a signed hash, all fixed at construction.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using System;
using System.Collections.ObjectModel;

namespace Torritix.TrustedDevice.Common
{
    public class ImageCapturedEventArgs : EventArgs
    {
        public ImageCapturedEventArgs(string filePath, bool isNewCapture, DateTime dateTime, byte[] signedHash, byte[] sha256Hash)
        {
            FilePath = filePath;
            IsNewCapture = isNewCapture;
            DateTime = dateTime;
            SignedHash = signedHash;
            // The SHA-256 array is wrapped in a read-only view rather than copied; a null array
            // makes the ReadOnlyCollection constructor throw.
            Sha256Hash = new ReadOnlyCollection<byte>(sha256Hash);
        }

        public string FilePath { get; }

        public bool IsNewCapture { get; }

        public DateTime DateTime { get; }

        public ReadOnlyCollection<byte> Sha256Hash { get; }

        public byte[] SignedHash { get; }
    }
}
