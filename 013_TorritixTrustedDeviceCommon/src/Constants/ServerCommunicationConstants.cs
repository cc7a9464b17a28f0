/*
 * Holds the default pinned root certificate hashes and the equality, hashing and validation rules
 * for device registration and network retry policies. Root certificate settings are lists of
 * lists: ValidateDeviceRegistrationPolicy requires one inner list of accepted root hashes for each
 * server entry. The Equivalent methods compare lists in order, while the GetHashCode methods XOR
 * string hashes and so ignore order; equal policies therefore always hash alike. The validation
 * methods gather every failure into a list instead of stopping at the first one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Constants
{
    public static class ServerCommunicationConstants
    {
        /// <summary>
        /// Each is a 64-character upper-case hex string.
        /// </summary>
        public const string RootCertificateHashDigiCertGRG22038 = "8BB593A93BE1D0E8A822BB887C547890C3E706AAD2DAB76254F97FB36B82FC26";
        public const string RootCertificateHashDigiCertGRG32038 = "B94C198300CEC5C057AD0727B70BBE91816992256439A7B32F4598119DDA9C97";
        public const string RootCertificateHashEntrust2030 = "76EE8590374C715437BBCA6BBA6028EADDE2DC6DBBB8C3F610E851F11D1AB7F5";
        public const string RootCertificateHashIsrgRootX1LetsEncrypt2035 = "0B9FA5A59EED715C26C1020C711B4F6EC42D58B0015E14337A39DAD301C5AFC3";

        /// <summary>
        /// The four inner lists are identical, so this default passes the uniform-count check only
        /// next to exactly four servers. The getter returns the same shared instance each time, so
        /// any change made through it is seen by every caller.
        /// </summary>
        public static List<List<string>> DefaultServerRootCertificates { get; } =
            new List<List<string>>()
            {
                new List<string>()
                {
                    RootCertificateHashDigiCertGRG22038,
                    RootCertificateHashDigiCertGRG32038,
                    RootCertificateHashEntrust2030,
                    RootCertificateHashIsrgRootX1LetsEncrypt2035
                },

                new List<string>()
                {
                    RootCertificateHashDigiCertGRG22038,
                    RootCertificateHashDigiCertGRG32038,
                    RootCertificateHashEntrust2030,
                    RootCertificateHashIsrgRootX1LetsEncrypt2035
                },

                new List<string>()
                {
                    RootCertificateHashDigiCertGRG22038,
                    RootCertificateHashDigiCertGRG32038,
                    RootCertificateHashEntrust2030,
                    RootCertificateHashIsrgRootX1LetsEncrypt2035
                },

                new List<string>()
                {
                    RootCertificateHashDigiCertGRG22038,
                    RootCertificateHashDigiCertGRG32038,
                    RootCertificateHashEntrust2030,
                    RootCertificateHashIsrgRootX1LetsEncrypt2035
                },
            };

        /// <summary>
        /// Two nulls count as equal and a single null as unequal. Otherwise SequenceEqual compares
        /// element by element, in order, with ordinal case-sensitive string equality, so ["a","b"]
        /// and ["b","a"] differ.
        /// </summary>
        private static bool EquivalentListOfStrings(List<string> strings, List<string> otherStrings)
        {
            if ((strings == null && otherStrings != null) || (strings != null && otherStrings == null))
            {
                return false;
            }

            if (strings != null)
            {
                if (!strings.SequenceEqual(otherStrings))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Server lists use the same in-order comparison, so the order of servers matters for
        /// equality.
        /// </summary>
        private static bool EquivalentServers(List<string> servers, List<string> otherServers)
        {
            return EquivalentListOfStrings(servers, otherServers);
        }

        /// <summary>
        /// The null rules are the same as for flat lists. Then the outer lists must have the same
        /// length, and each inner list must match the one at the same index.
        /// </summary>
        private static bool EquivalentCertificates(List<List<string>> certificates, List<List<string>> otherCertificates)
        {
            if ((certificates == null && otherCertificates != null) || (certificates != null && otherCertificates == null))
            {
                return false;
            }

            if (certificates != null)
            {
                if (certificates.Count != otherCertificates.Count)
                {
                    return false;
                }

                for (int c = 0; c < certificates.Count; c++)
                {
                    if (!ServerCommunicationConstants.EquivalentListOfStrings(certificates[c], otherCertificates[c]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both arguments are dereferenced directly, so neither may be null. BaseUri is compared by
        /// value, and every server and certificate list must match in order.
        /// </summary>
        public static bool EquivalentDeviceRegistrationPolicy(IDeviceRegistrationPolicy a, IDeviceRegistrationPolicy b)
        {
            if (!EquivalentServers(a.Servers, b.Servers) || a.BaseUri != b.BaseUri || !EquivalentCertificates(a.ServerRootCertificates, b.ServerRootCertificates))
            {
                return false;
            }

            if (!EquivalentServers(a.DevRegServers, b.DevRegServers) || !EquivalentCertificates(a.DevRegServerRootCertificates, b.DevRegServerRootCertificates))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The policies are equal only when all three settings match.
        /// </summary>
        public static bool EquivalentNetworkRetryPolicy(INetworkRetryPolicy a, INetworkRetryPolicy b)
        {
            if (a.WaitMillisecondsAfterReconnect != b.WaitMillisecondsAfterReconnect || a.SoftFailureRetryCount != b.SoftFailureRetryCount || a.HardFailureRetryCount != b.HardFailureRetryCount)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XOR makes the result independent of order, which fits the order-sensitive equality:
        /// equal policies give equal hashes, though reordered ones collide. Duplicates cancel out;
        /// the four identical default certificate lists contribute each hash four times, so they
        /// add 0. Null certificate lists and null entries are skipped, but Servers and
        /// DevRegServers are enumerated directly and must not be null.
        /// </summary>
        public static int GetHashCodeDeviceRegistrationPolicy(IDeviceRegistrationPolicy policy)
        {
            int hashCode = 0;
            foreach (string server in policy.Servers)
            {
                hashCode ^= (server != null) ? server.GetHashCode() : 0;
            }

            hashCode ^= policy.BaseUri.GetHashCode();

            foreach (var cert in policy.ServerRootCertificates ?? new List<List<string>>())
            {
                foreach (string hash in cert ?? new List<string>())
                {
                    hashCode ^= (hash != null) ? hash.GetHashCode() : 0;
                }
            }

            foreach (string server in policy.DevRegServers)
            {
                hashCode ^= (server != null) ? server.GetHashCode() : 0;
            }

            foreach (var cert in policy.DevRegServerRootCertificates ?? new List<List<string>>())
            {
                foreach (string hash in cert ?? new List<string>())
                {
                    hashCode ^= (hash != null) ? hash.GetHashCode() : 0;
                }
            }

            return hashCode;
        }

        /// <summary>
        /// For int settings GetHashCode is the value itself, so the result is the XOR of the three
        /// numbers. Example: 1000, 3 and 3 hash to 1000 because the two equal retry counts cancel.
        /// </summary>
        public static int GetHashCodeNetworkRetryPolicy(INetworkRetryPolicy policy)
        {
            return 0 ^
                policy.WaitMillisecondsAfterReconnect.GetHashCode() ^
                policy.SoftFailureRetryCount.GetHashCode() ^
                policy.HardFailureRetryCount.GetHashCode();
        }

        /// <summary>
        /// An empty Servers list passes the URI check, and an empty inner certificate list passes
        /// the certificate check because Any finds no blank entry in it. BaseUri is an index into
        /// Servers: with three servers only 0, 1 and 2 are accepted, with no servers every value
        /// fails, and when Servers is null only a negative value is reported.
        /// </summary>
        private static List<ValidationResult> ValidateServerCommunicationPolicy(IServerCommunicationPolicy policy)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            // Uri.TryCreate with UriKind.Absolute rejects relative paths as well as null or empty
            // entries.
            if (policy.Servers == null || policy.Servers.Any(x => !Uri.TryCreate(x, UriKind.Absolute, out _)))
            {
                results.Add(new ValidationResult("Servers must be populated with valid URI's", new[] { "Servers" }));
            }

            if (policy.ServerRootCertificates == null || policy.ServerRootCertificates.Any(x => x == null || x.Any(y => string.IsNullOrWhiteSpace(y))))
            {
                results.Add(new ValidationResult("ServerRootCertificates must be populated", new[] { "ServerRootCertificates" }));
            }

            if (policy.BaseUri < 0 || (policy.Servers != null && policy.BaseUri >= policy.Servers.Count))
            {
                results.Add(new ValidationResult("BaseUri must be within the indexable range of Servers", new[] { "BaseUri" }));
            }

            return results;
        }

        public static IEnumerable<ValidationResult> ValidateDeviceRegistrationPolicy(IDeviceRegistrationPolicy policy)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            // A null policy yields exactly this one result and skips every other check, each of
            // which would dereference it.
            if (policy == null)
            {
                results.Add(new ValidationResult("IDeviceRegistrationPolicy object cannot be null", new[] { "IDeviceRegistrationPolicy" }));

                return results;
            }

            // The common server checks run first, so their results come before the DevReg ones.
            results.AddRange(ValidateServerCommunicationPolicy(policy));

            if (policy.DevRegServers == null || policy.DevRegServers.Any(x => !Uri.TryCreate(x, UriKind.Absolute, out _)))
            {
                results.Add(new ValidationResult("DevRegServers must be populated with valid URI's", new[] { "DevRegServers" }));
            }

            if (policy.DevRegServerRootCertificates == null || policy.DevRegServerRootCertificates.Any(x => x == null || x.Any(y => string.IsNullOrWhiteSpace(y))))
            {
                results.Add(new ValidationResult("DevRegServerRootCertificates must be populated", new[] { "DevRegServerRootCertificates" }));
            }

            // The count check runs only when all four lists exist, because the null cases were
            // already reported above. Example: two servers, two certificate lists and two DevReg
            // servers with only one DevReg certificate list give this error.
            if (policy.Servers != null && policy.ServerRootCertificates != null && policy.DevRegServers != null && policy.DevRegServerRootCertificates != null &&
                (policy.Servers.Count != policy.ServerRootCertificates.Count || policy.DevRegServers.Count != policy.DevRegServerRootCertificates.Count || policy.Servers.Count != policy.DevRegServers.Count))
            {
                results.Add(new ValidationResult("Server information must have a uniform number of entries", 
                    new[] { "Servers", "ServerRootCertificates", "DevRegServers", "DevRegServerRootCertificates" }));
            }

            return results;
        }

        /// <summary>
        /// A null policy returns one result. Otherwise each negative setting adds its own result,
        /// and zero is accepted for all three settings.
        /// </summary>
        public static IEnumerable<ValidationResult> ValidateNetworkRetryPolicy(INetworkRetryPolicy policy)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            if (policy == null)
            {
                results.Add(new ValidationResult("INetworkRetryPolicy object cannot be null", new[] { "INetworkRetryPolicy" }));

                return results;
            }

            if (policy.WaitMillisecondsAfterReconnect < 0)
            {
                results.Add(new ValidationResult("WaitMillisecondsAfterReconnect must be greater than or equal to zero", new[] { "WaitMillisecondsAfterReconnect" }));
            }

            if (policy.SoftFailureRetryCount < 0)
            {
                results.Add(new ValidationResult("SoftFailureRetryCount must be greater than or equal to zero", new[] { "SoftFailureRetryCount" }));
            }

            if (policy.HardFailureRetryCount < 0)
            {
                results.Add(new ValidationResult("HardFailureRetryCount must be greater than or equal to zero", new[] { "HardFailureRetryCount" }));
            }

            return results;
        }
    }
}
