/*
 * Combines several certificate constraints with a logical AND. Verify asks each one in list order
 * and returns false at the first failure, so later constraints are not called. The input is copied
 * into a list at construction and must hold at least one constraint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.TrustedDevice.Common.CertConstraints
{
    public class AllCertConstraint : IConstraints
    {
        private readonly List<IConstraints> _certConstraints;

        public AllCertConstraint(IEnumerable<IConstraints> certConstraints)
        {
            _certConstraints = certConstraints?.ToList() ?? throw new ArgumentNullException(nameof(certConstraints));

            if (_certConstraints.Count == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(certConstraints));
            }
        }

        public bool Verify(IValidationInfo info)
        {
            foreach (IConstraints certConstraint in _certConstraints)
            {
                if (!certConstraint.Verify(info))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
