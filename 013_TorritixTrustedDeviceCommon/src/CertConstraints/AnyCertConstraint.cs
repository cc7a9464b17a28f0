/*
 * Combines several certificate constraints with a logical OR: Verify asks each wrapped constraint
 * in enumeration order and returns true as soon as one accepts.
 */
using System;
using System.Collections.Generic;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.TrustedDevice.Common.CertConstraints
{
    public class AnyCertConstraint : ICertConstraints
    {
        public AnyCertConstraint(IEnumerable<ICertConstraints> certConstraints)
        {
            // A null sequence is rejected here, but an empty one is allowed and makes Verify
            // always return false.
            CertConstraints = certConstraints ?? throw new ArgumentNullException(nameof(certConstraints));
        }

        private IEnumerable<ICertConstraints> CertConstraints { get; }
        public ICerts TrustedCerts => throw new NotImplementedException();

        public bool Verify(IValidationInfo info)
        {
            foreach (var certConstraint in CertConstraints)
            {
                if (certConstraint.Verify(info))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
