/*
 * Extends ValidationCert with the time a file was signed and the name of the hash algorithm used.
 * The base constructor validates and stores the certificate chain before this class checks its own
 * arguments. Because of that order, a bad chain is reported ahead of a bad algorithm name.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="ValidationCert"/>
    public class FileSigningValidationCert : ValidationCert
    {
        public DateTime DateTimeSigned { get; }

        public string HashAlgorithm { get; }

        public FileSigningValidationCert(DateTime dateTimeSigned, string hashAlgorithm, IEnumerable<X509Certificate2> chain)
            : base(chain)
        {
            ValidateConstructorArguments(dateTimeSigned, hashAlgorithm);

            DateTimeSigned = dateTimeSigned;
            HashAlgorithm = hashAlgorithm;
        }

        public FileSigningValidationCert(DateTime dateTimeSigned, string hashAlgorithm, X509Chain x509Chain)
            : base(x509Chain)
        {
            ValidateConstructorArguments(dateTimeSigned, hashAlgorithm);

            DateTimeSigned = dateTimeSigned;
            HashAlgorithm = hashAlgorithm;
        }

        /// <summary>
        /// Rejects a null algorithm name with ArgumentNullException, and an empty or
        /// whitespace-only name with ArgumentException. Both constructors call it before assigning
        /// any property.
        /// </summary>
        private static void ValidateConstructorArguments(DateTime dateTimeSigned, string hashAlgorithm)
        {
            if (hashAlgorithm == null)
            {
                throw new ArgumentNullException(nameof(hashAlgorithm));
            }

            if (string.IsNullOrWhiteSpace(hashAlgorithm))
            {
                throw new ArgumentException("Hashing algorithm cannot be an empty value", nameof(hashAlgorithm));
            }
        }
    }
}
