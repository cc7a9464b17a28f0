using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    [SupportedOSPlatform("windows")]
    public class RequestHelper : IRequestHelper
    {
        #region Private members

        /// <summary>
        /// The HttpClient, its SSL options and the subject list its callback reads are static and
        /// shared by every instance. The handler captures SslOptions only once, when it is first built.
        /// </summary>
        private static HttpClient HttpClient { get; set; }
        private static SslClientAuthenticationOptions SslOptions { get; set; }
        private static readonly List<string> _requiredCertificateSubjectList = new();
        private static readonly ILogger logger = LogManager.GetLogger(typeof(RequestHelper));

        #endregion

        #region

        /// <summary>
        /// Generates the web request
        /// </summary>
        /// <param name="url">url request</param>
        /// <returns>Returns true/false</returns>
        public bool CreateValidateWebRequest(string url)
        {
            logger.Debug(">>CreateValidateWebRequest : " + url);
            bool flag = false;
            try
            {
                SslOptions ??= new SslClientAuthenticationOptions();
                // The handler is removed before it is added, so it is never registered twice. The
                // callback reads the shared subject list.
                SslOptions.RemoteCertificateValidationCallback -= OnCertificateValidation;
                SslOptions.RemoteCertificateValidationCallback += OnCertificateValidation;
                HttpClient ??= new HttpClient(new SocketsHttpHandler()
                {
                    SslOptions = SslOptions,
                    PooledConnectionLifetime = TimeSpan.FromMinutes(10)
                });
                _requiredCertificateSubjectList.Clear();
                var hostSplit = new Uri(url).Host.Split('.');
                // Keeps the last two host labels, so "api.portal.example.com" gives "example.com".
                // A single-label host is kept whole.
                string host = string.Join(".", hostSplit.Skip(Math.Max(0, hostSplit.Length - 2)).Take(2));
                _requiredCertificateSubjectList.Add(host);
                // Only a 200 status counts as valid. Pooled connections can be reused for up to 10
                // minutes without running the certificate callback again.
                flag = HttpClient.GetAsync(url).ConfigureAwait(false).GetAwaiter().GetResult().StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                flag = false;
                logger.Error("Error occurred while validating web request | Error : " + ex.Message);
            }
            finally
            {
                // The handler is removed and the list cleared even on failure, so later requests
                // do not validate against this URL's subject.
                SslOptions.RemoteCertificateValidationCallback -= OnCertificateValidation;
                _requiredCertificateSubjectList.Clear();

            }
            return flag;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Invokes the certificate validator method.
        /// </summary>
        /// <param name="sender">Request Sender</param>
        /// <param name="certificate">current certificate</param>
        /// <param name="chain">certificate chain</param>
        /// <param name="sslPolicyErrors">SSL policy errros</param>
        /// <returns>Returns true/false</returns>
        private bool OnCertificateValidation(object sender, X509Certificate? certificate, X509Chain? chain, SslPolicyErrors sslPolicyErrors)
        {
            ICertificateUtility certificateUtiility = new CertificateUtility();
            // The expected subject is the registrable part of the host computed above.
            return certificateUtiility.ValidateUrlCertificate(certificate, sslPolicyErrors, _requiredCertificateSubjectList);
        }

        #endregion
    }
}
