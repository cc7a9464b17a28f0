using Torritix.Client.Framework.Security.Interfaces;
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Torritix.Client.Framework.Security.Signing.Signers
{
    /// <summary>
    /// Implements helper methods to sign XML documents.
    /// </summary>
    public static class XmlDocumentSigner
    {
        /// <summary>
        /// Signs the XML document.
        /// </summary>
        /// <param name="xmlDoc">The XML document string.</param>
        /// <param name="cert">
        /// The RSA X509 certificate to use to sign the XML document.
        /// </param>
        /// <param name="hashType">
        /// The hash type to use when computing the XML signature.
        /// </param>
        /// <returns>The signed XML document.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="xmlDoc" /> or <paramref name="cert" /> is
        /// <see langword="null" />.
        /// </exception>
        /// <exception cref="InvalidEnumArgumentException">
        /// <paramref name="hashType" /> is not a valid hash type .
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="hashType" /> is invalid.
        /// </exception>
        public static string Sign(string xmlDoc, X509Certificate2 cert, HashType hashType)
        {
            if (xmlDoc is null)
            {
                throw new ArgumentNullException(nameof(xmlDoc));
            }

            if (cert is null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            // Values that are not declared HashType members are rejected before any XML is parsed
            // or any key is touched.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new InvalidEnumArgumentException(nameof(hashType));
            }

            // Whitespace is preserved because the signature is computed over the document exactly
            // as loaded. Normalising whitespace after signing would break verification. With a
            // null resolver, no external entities or DTDs are fetched while loading.
            XmlDocument document = new XmlDocument
            {
                PreserveWhitespace = true,
                XmlResolver = null,
            };

            // Malformed XML throws XmlException from here, and nothing is signed.
            document.LoadXml(xmlDoc);

            // Only the RSA private key of the certificate is used, so a certificate without one
            // cannot produce a signature.
            SignedXml signedXml = new SignedXml(document)
            {
                SigningKey = cert.GetRSAPrivateKey(),
            };

            // Only the leaf certificate is embedded in KeyInfo, not the chain. Verifiers must be
            // able to build the chain on their own.
            KeyInfoX509Data keyInfoData = new KeyInfoX509Data(cert, X509IncludeOption.EndCertOnly);
            signedXml.KeyInfo.AddClause(keyInfoData);

            // An empty URI references the whole containing document. Combined with the enveloped
            // transform, this makes the result an enveloped signature over the root.
            Reference reference = new Reference
            {
                Uri = string.Empty,
            };

            // The SignedInfo signature method and the reference digest method are kept on the same
            // hash, so both use the SHA size the caller asked for.
            switch (hashType)
            {
                case HashType.Sha1:
                    signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                    reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
                    break;
                case HashType.Sha256:
                    signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                    reference.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
                    break;
                case HashType.Sha384:
                    signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384";
                    reference.DigestMethod = "http://www.w3.org/2001/04/xmldsig-more#sha384";
                    break;
                case HashType.Sha512:
                    signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512";
                    reference.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha512";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        nameof(hashType),
                        hashType,
                        "Unknown hash type");
            }

            // Transforms run in the order they are added. Canonicalisation is added before
            // removing the Signature element.
            reference.AddTransform(new XmlDsigC14NTransform());

            // The enveloped transform strips the Signature element before digesting. Without it,
            // appending the signature would change the digest it covers.
            XmlDsigEnvelopedSignatureTransform envelopeSignature = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(envelopeSignature);

            // The reference must be added before ComputeSignature, because digests are computed
            // only for references present at that point.
            signedXml.AddReference(reference);

            // This computes the reference digest and the RSA signature over SignedInfo, using the
            // algorithms chosen in the switch above.
            signedXml.ComputeSignature();

            XmlElement signature = signedXml.GetXml();
            // The signature element belongs to a different owner document, so it is imported
            // before being appended as the last child of the root. If there is no root element,
            // the signature is not attached.
            if (document.DocumentElement is not null)
            {
                _ = document.DocumentElement.AppendChild(document.ImportNode(signature, true));
            }

            // The result is serialised from the same whitespace-preserving document, so the signed
            // content is returned byte-for-byte as it was digested.
            return document.OuterXml;
        }
    }
}
