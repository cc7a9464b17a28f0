/*
 * Creates ICertificateStore instances from settings, using a process-wide IX509StoreFactory that
 * internal code can replace. A null factory, the initial value, makes each CertificateStore use
 * its own default factory. Create and the setter share one lock, so a store is built with either
 * the old factory or the new one, never a factory swapped in partway through construction.
 */
using System.Diagnostics.CodeAnalysis;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    [ExcludeFromCodeCoverage] // not testable
    public static class CertificateStoreFactory
    {
        private static IX509StoreFactory _x509StoreFactory = null;
        private static readonly object   _sync              = new();

        internal static IX509StoreFactory X509StoreFactory
        {
            get => _x509StoreFactory;
            set
            {
                lock (_sync)
                {
                    _x509StoreFactory = value;
                }
            }
        }

        public static ICertificateStore Create(CertificateStoreSettings settings)
        {
            lock (_sync)
            {
                return new CertificateStore(settings, X509StoreFactory);
            }
        }
    }
}
