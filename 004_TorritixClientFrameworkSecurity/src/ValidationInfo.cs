using System;
using System.Collections.Generic;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Base class for validation info. Signature validator and all the corresponding API responses should implement this this class.
    /// </summary>
    public class ValidationInfo : IValidationInfo
    {
        /// <inheritdoc/>
        public IEnumerable<IValidationCert> Certs { get; }

        /// <inheritdoc cref="IValidationInfo"/>
        /// <exception cref="ArgumentNullException"><paramref name="certs"/> cannot be <see langword="null"/></exception>
        /// <exception cref="ArgumentException">One object in <paramref name="certs"/> cannot be <see langword="null"/> and at least one object must be present in the collection.</exception>
        public ValidationInfo(IEnumerable<IValidationCert> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            bool hasCerts = false;

            // The enumerable is walked once here to validate it, and later by each reader. A lazy
            // source is therefore evaluated again and could give different items.
            foreach (IValidationCert cert in certs)
            {
                if (cert == null)
                {
                    throw new ArgumentException("Validation certificates contains a null certificate", nameof(certs));
                }

                hasCerts = true;
            }

            // An empty sequence is rejected, so every instance has at least one certificate.
            if (!hasCerts)
            {
                throw new ArgumentException("Validation certificates does not contain any certificates", nameof(certs));
            }

            // Stores the caller's sequence itself, not a copy.
            Certs = certs;
        }
    }
}
