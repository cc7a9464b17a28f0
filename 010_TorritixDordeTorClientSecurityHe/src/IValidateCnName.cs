/*
 * Contract for matching a certificate against allowed names; ValidateCnName checks its DNS subject
 * alternative names.
 */
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
	public interface IValidateCnName
  {
    bool ValidateSubject(X509Certificate certificate, List<string> commonNameList);
  }
}
