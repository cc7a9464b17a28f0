/*
 * Adds the path of the checked file to ValidationInfo's certificate list. The base constructor
 * validates the certificates first.
 */
using System;
using System.Collections.Generic;

namespace Torritix.Client.Framework.Security
{
    public class FileSigningValidationInfo : ValidationInfo
    {
        public string Filepath { get; }

        public FileSigningValidationInfo(string filepath, IEnumerable<Interfaces.IValidationCert> certs)
            : base(certs)
        {
            // Runs after the base constructor, so a null or empty certificate list is reported
            // before a bad path.
            if (filepath == null)
            {
                throw new ArgumentNullException(nameof(filepath));
            }

            if (string.IsNullOrWhiteSpace(filepath))
            {
                throw new ArgumentException("Filepath cannot be an empty value", nameof(filepath));
            }

            Filepath = filepath;
        }
    }
}
