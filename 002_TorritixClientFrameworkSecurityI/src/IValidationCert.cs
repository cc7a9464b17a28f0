/*
 * Exposes one certificate chain as a sequence of X509Certificate2 within IValidationInfo.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IValidationCert
    {
        IEnumerable<X509Certificate2> Chain { get; }
    }
}
