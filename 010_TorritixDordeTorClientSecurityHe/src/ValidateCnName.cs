using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
	/// <summary>
	/// Only dNSName entries of the subject alternative name are compared; the subject common name
	/// is never read.
	/// </summary>
	public class ValidateCnName : IValidateCnName
  {
    /// <summary>
    /// The certificate extension identifier for subject alternative name extension.
    /// </summary>
    private const string SubjectAlternativeNameOid = "2.5.29.17";

    public bool ValidateSubject(X509Certificate certificate,
      List<string> commonNameList)
    {

      try
      {
        // A plain X509Certificate fails this cast and a null certificate throws. Both reach the
        // catch below and return false.
        X509Certificate2 x509Certificate = (X509Certificate2)certificate;
        X509Extension sanExtension = x509Certificate.Extensions[SubjectAlternativeNameOid];
        if (sanExtension == null)
        {
          // A certificate without a SAN extension fails even if its subject would match.
          return false;
        }

        // Context-Specific tag 2 (dNSName).
        Asn1Tag dnsNameTag = new Asn1Tag(TagClass.ContextSpecific, 2);

        // SubjectAltName is defined as GeneralName, which is defined like:
        //
        // GeneralName ::= CHOICE {
        //    otherName                       [0]     OtherName,
        //    rfc822Name                      [1]     IA5String,
        //    dNSName                         [2]     IA5String,
        //    x400Address                     [3]     ORAddress,
        //    directoryName                   [4]     Name,
        //    ediPartyName                    [5]     EDIPartyName,
        //    uniformResourceIdentifier       [6]     IA5String,
        //    iPAddress                       [7]     OCTET STRING,
        //    registeredID                    [8]     OBJECT IDENTIFIER }
        //
        // Each value is inspected to see if it's a dNSName.

        // The SAN extension is just an Extension whose Value is a SEQUENCE of GeneralName.
        AsnReader reader = new AsnReader(sanExtension.RawData, AsnEncodingRules.BER);
        // The extension value must be one SEQUENCE. Malformed encoding throws and is caught as
        // false.
        AsnReader sequenceReader = reader.ReadSequence(Asn1Tag.Sequence);

        List<string> sanName = new List<string>();
        while (sequenceReader.HasData)
        {
          // The DNS comes across as a dnsNameTag, with the actual backing string being an IA5String.
          // Eat everything else.
          if (sequenceReader.PeekTag() != dnsNameTag)
          {
            // Throw away anything else
            sequenceReader.ReadEncodedValue();
            // IP addresses, URIs and other name kinds are skipped, so they can never satisfy the
            // match.
            continue;
          }

          string dnsName = sequenceReader.ReadCharacterString(UniversalTagNumber.IA5String, dnsNameTag);
          sanName.Add(dnsName);
        }

        // Passes if any SAN equals an allowed name or is a subdomain of one. For allowed
        // "example.com", "api.example.com" passes and "badexample.com" fails, because a dot must
        // precede the match. An empty list always fails; a null list throws and returns false.
        if (commonNameList.Any(x => sanName.Any(y => IsNameOrSubdomain(y, x))))
        {
          return true;
        }

        return false;
      }
      catch
      {
        // Any parsing or cast failure is reported as not matching rather than thrown.
        return false;
      }
    }

    /// <summary>
    /// True when name is allowedName itself or ends in a dot and allowedName, ignoring case; a
    /// leading dot on allowedName is optional.
    /// </summary>
    internal static bool IsNameOrSubdomain(string name, string allowedName) =>
      name.Equals(allowedName, StringComparison.OrdinalIgnoreCase) ||
      name.EndsWith(allowedName.StartsWith('.') ? allowedName : "." + allowedName, StringComparison.OrdinalIgnoreCase);

  }
}
