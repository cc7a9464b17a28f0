/*
 * Contract for further trust work: checking a web socket certificate against a subject that
 * defaults to a dot-led domain suffix, checking whether a process is signed, finding a pipe
 * client's executable path, and creating, generating and installing certificates and key data.
 */
using Torritix.DordeTor.Client.DomainModel;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    public interface ICertificateUtilityExtn
    {
        bool ValidateWebSocketCertificate(string certificatePath, X509Certificate certificate, X509Chain chain,
            string certificateSubject = ".torritix.com");

        EReturnCode IsProcessSignedByTorritix(int processId, List<string> requiredCertificateList = null);

        public string GetNamedPipeClientProcessFullPath(int processId);

        public X509Certificate2 CreateSelfSignCertificate(string certPath);

        bool ValidateUrl(string url);

        bool GenerateAsymmetricData(string dataDir);

        bool InstallTorritixCertificate();
    }
}
