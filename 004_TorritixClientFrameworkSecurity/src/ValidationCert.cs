using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Base class for validation certificate. Signature certificate should implement this class.
    /// </summary>
    public class ValidationCert : IValidationCert
    {
        /// <inheritdoc/>
        public IEnumerable<X509Certificate2> Chain { get; }

        /// <inheritdoc cref="IValidationCert"/>
        /// <exception cref="ArgumentNullException"><paramref name="chain"/> cannot be <see langword="null"/></exception>
        /// <exception cref="ArgumentException">One object in <paramref name="chain"/> cannot be <see langword="null"/> and at least one object must be present in the collection.</exception>
        public ValidationCert(IEnumerable<X509Certificate2> chain)
        {
            if (chain == null)
            {
                throw new ArgumentNullException(nameof(chain));
            }

            bool hasCerts = false;

            // The chain is enumerated here to validate it and again by each reader, and it is
            // stored without being copied.
            foreach (X509Certificate2 cert in chain)
            {
                if (cert == null)
                {
                    throw new ArgumentException("Chain contains a null certificate", nameof(chain));
                }

                hasCerts = true;
            }

            if (!hasCerts)
            {
                throw new ArgumentException("Chain does not contain any certificates", nameof(chain));
            }

            Chain = chain;
        }

        /// <inheritdoc cref="IValidationCert"/>
        /// <exception cref="ArgumentNullException"><paramref name="x509Chain"/> cannot be <see langword="null"/></exception>
        /// <exception cref="ArgumentException">One object in <paramref name="x509Chain"/> cannot be <see langword="null"/> and at least one object must be present in the list.</exception>
        public ValidationCert(X509Chain x509Chain)
        {
            if (x509Chain == null)
            {
                throw new ArgumentNullException(nameof(x509Chain));
            }

            // Copies the chain's certificates into a list in chain order, so the result does not
            // depend on the X509Chain later.
            var chain = new List<X509Certificate2>();

            foreach (X509ChainElement chainElement in x509Chain.ChainElements)
            {
                if (chainElement.Certificate == null)
                {
                    throw new ArgumentException("Chain contained a null chain element certificate", nameof(x509Chain));
                }
                chain.Add(chainElement.Certificate);
            }

            // An empty chain is rejected, as in the enumerable constructor.
            if (chain.Count == 0)
            {
                throw new ArgumentException("Chain does not contain any certificates", nameof(x509Chain));
            }

            Chain = chain;
        }
    }
}
