/*
 * Builds the connection settings for one backend from a base host name. The API and service URLs
 * come from prefixing "api." and "service." to that host. The service certificate verifier trusts
 * roots given only as SHA-256 hashes of their subject public key info. Every value is fixed in the
 * constructor and exposed through get-only properties.
 */
using System.Collections.Generic;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common
{
    public class AwsBVServer : IBVServer
    {
        /// <summary>
        /// Hex SHA-256 digests, added below as the verifier's only trusted roots. The hash type
        /// passed to SubjectPublicKeyInfoHashes must stay Sha256 to match them.
        /// </summary>
        private readonly List<string> _amazonTrustedRootSubjectPublicKeyInfoHashes = new List<string>
        {
            "fbe3018031f9586bcbf41727e417b7d1c45c2f47f93be372a17b96b50757d5a2",
            "7f4296fc5b6a4e3b35d3c369623e364ab1af381d8fa7121533c9d6c633ea2461",
            "36abc32656acfc645c61b71613c4bf21c787f5cabbee48348d58597803d7abc9",
            "f7ecded5c66047d28ed6466b543c40e0743abe81d109254dcf845d4c2c7853c5",
            "2b071c59a0a0ae76b0eadb2bad23bad4580b69c3601b630c2eaf0613afa83f92",
            "15f14ac45c9c7da233d3479164e8137fe35ee0f38ae858183f08410ea82ac4b4",
        };


        public AwsBVServer(string baseUri, ILogHelper logHelper, bool useHttp = false)
        {
            // Store base URI
            BaseUrl = baseUri;

            var sslServiceVerifier = new SslCertVerifier();

            // We just create AWS' private Trusted Root
            SubjectPublicKeyInfoHashes shas = new SubjectPublicKeyInfoHashes(HashType.Sha256);
            shas.Add(_amazonTrustedRootSubjectPublicKeyInfoHashes);

            sslServiceVerifier.TrustedRootCerts = shas;


            ServiceSslCertVerifier = sslServiceVerifier;

            // useHttp only changes the URL scheme. The pinned-root verifier is built and exposed
            // either way.
            if (useHttp)
            {
                ApiUrl = "http://api." + baseUri;
                ServiceUrl = "http://service." + baseUri;
            }
            else
            {
                ApiUrl = "https://api." + baseUri;
                ServiceUrl = "https://service." + baseUri;
            }
        }

        public string ApiUrl { get; }

        public string ServiceUrl { get; }

        public string BaseUrl { get; }

        public ISslCertVerifier ServiceSslCertVerifier { get; }
    }
}
