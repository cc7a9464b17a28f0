/*
 * Describes which certificate store to open: its name, its location type and its OpenFlags. These
 * three are fixed at construction, and only ForceCreate can change afterwards. The constructor
 * rejects a null or blank name, undefined flag bits and store types other than CurrentUser and
 * LocalMachine, before any property is assigned.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    public class CertificateStoreSettings
    {
        public string                     StoreName  { get; }
        public StoreType                  StoreType  { get; }
        public OpenFlags                  OpenFlags  { get; }
        /// <summary>
        /// When true, the default, CertificateStore passes the flags through unchanged. When false,
        /// CertificateStore adds OpenExistingOnly unless it is already present.
        /// </summary>
        public bool ForceCreate { get; set; } = true;

        /// <summary>
        /// Defaults to the LocalMachine location, opened read-only.
        /// </summary>
        public CertificateStoreSettings(string storeName)
            : this(storeName, StoreType.LocalMachine, OpenFlags.ReadOnly)
        {
        }

        public CertificateStoreSettings(string storeName, StoreType storeType, OpenFlags openFlags = OpenFlags.ReadOnly)
        {
            if (storeName == null)
            {
                throw new ArgumentNullException(nameof(storeName), "storeName cannot be null");
            }

            if (string.IsNullOrWhiteSpace(storeName))
            {
                throw new ArgumentException($"{nameof(storeName)} is not valid", nameof(storeName));
            }

            // The same five-bit mask that CertificateStore applies. For example, flags of 16 give
            // 16 & ~15 = 16, which throws InvalidEnumArgumentException.
            int validOpenFlags =
                (int)OpenFlags.IncludeArchived |
                (int)OpenFlags.MaxAllowed |
                (int)OpenFlags.OpenExistingOnly |
                (int)OpenFlags.ReadOnly |
                (int)OpenFlags.ReadWrite;

            if ((openFlags & (OpenFlags)~validOpenFlags) != 0)
            {
                throw new InvalidEnumArgumentException(nameof(openFlags));
            }

            // The pattern accepts exactly the two named locations, so casting any other integer to
            // StoreType is rejected.
            if (storeType is not (StoreType.CurrentUser or StoreType.LocalMachine))
            {
                throw new ArgumentException($"{nameof(storeType)} is not valid", nameof(storeType));
            }

            StoreName =  storeName;
            StoreType =  storeType;
            OpenFlags =  openFlags;
        }
    }
}
