/*
 * Supplies the certificates, each with a chain, that IConstraints.Verify checks.
 */
using System.Collections.Generic;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IValidationInfo
    {
        IEnumerable<IValidationCert> Certs { get; }
    }
}
