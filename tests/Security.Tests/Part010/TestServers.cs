using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Security.Tests.Part010
{
    /// <summary>
    /// An HTTP server on a free loopback port; each request gets the status and body the test gives.
    /// </summary>
    public sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new();

        public string Url { get; }

        public LoopbackHttpServer(Func<HttpListenerRequest, (int Status, byte[] Body)> respond)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://localhost:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _ = Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        var context = await _listener.GetContextAsync();
                        var (status, body) = respond(context.Request);
                        context.Response.StatusCode = status;
                        context.Response.OutputStream.Write(body);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // The listener was closed, or the client went away.
                    }
                }
            });
        }

        public void Dispose() => _listener.Close();
    }

    /// <summary>
    /// An HTTPS server on a free loopback port that answers every request with 200 and closes the
    /// connection, so each request opens a new one.
    /// </summary>
    public sealed class LoopbackHttpsServer : IDisposable
    {
        private readonly TcpListener _listener = new(IPAddress.Loopback, 0);

        public string Url { get; }

        public LoopbackHttpsServer(X509Certificate2 certificate)
        {
            _listener.Start();
            Url = $"https://localhost:{((IPEndPoint)_listener.LocalEndpoint).Port}/";
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await _listener.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        return; // The listener was stopped.
                    }
                    try
                    {
                        using (client)
                        using (var tls = new SslStream(client.GetStream()))
                        {
                            await tls.AuthenticateAsServerAsync(certificate);
                            await tls.ReadAsync(new byte[4096]);
                            await tls.WriteAsync("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8.ToArray());
                        }
                    }
                    catch (Exception)
                    {
                        // The client refused the certificate or went away.
                    }
                }
            });
        }

        public void Dispose() => _listener.Stop();
    }

    /// <summary>
    /// A root CA made for the tests that the current user trusts while they run (CurrentUser\Root,
    /// removed again on Dispose), its CRL served on a loopback port, so the chain and revocation
    /// checks pass for the certificates it issues, except for serial <see cref="RevokedSerial"/>.
    /// </summary>
    public sealed class TrustedTestRoot : IDisposable
    {
        public const byte RevokedSerial = 13;

        private readonly X509Certificate2 _root;
        private readonly X509Certificate2 _trusted;
        private readonly LoopbackHttpServer _crlServer;

        public TrustedTestRoot()
        {
            using var key = ECDsa.Create();
            var request = new CertificateRequest($"CN=Security.Tests root {Guid.NewGuid()}", key, HashAlgorithmName.SHA256);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            _root = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            var crl = new CertificateRevocationListBuilder();
            crl.AddEntry(new[] { RevokedSerial });
            byte[] crlBytes = crl.Build(_root, 1, DateTimeOffset.Now.AddDays(1), HashAlgorithmName.SHA256);
            _crlServer = new LoopbackHttpServer(_ => (200, crlBytes));
            if (OperatingSystem.IsWindows())
            {
                return; // Windows asks the user before trusting a root; the tests skip there.
            }
            _trusted = X509CertificateLoader.LoadCertificate(_root.RawData);
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(_trusted);
        }

        public X509Certificate2 Certificate => _root;

        /// <summary>
        /// A certificate with its private key; its CRL point is crlUrl (null for none), resolved
        /// against the root's CRL server.
        /// </summary>
        public X509Certificate2 Issue(string commonName, byte serial = 1, string sanDnsName = null, string crlUrl = "root.crl")
        {
            using var key = ECDsa.Create();
            var request = new CertificateRequest("CN=" + commonName, key, HashAlgorithmName.SHA256);
            if (crlUrl != null)
            {
                request.CertificateExtensions.Add(CertificateRevocationListBuilder.BuildCrlDistributionPointExtension(new[] { new Uri(new Uri(_crlServer.Url), crlUrl).ToString() }));
            }
            if (sanDnsName != null)
            {
                var san = new SubjectAlternativeNameBuilder();
                san.AddDnsName(sanDnsName);
                request.CertificateExtensions.Add(san.Build());
            }
            using var certificate = request.Create(_root, DateTimeOffset.Now.AddHours(-1), DateTimeOffset.Now.AddHours(1), new[] { serial });
            return certificate.CopyWithPrivateKey(key);
        }

        public static X509Certificate2 SelfSigned(string commonName)
        {
            using var key = ECDsa.Create();
            return new CertificateRequest("CN=" + commonName, key, HashAlgorithmName.SHA256)
                .CreateSelfSigned(DateTimeOffset.Now.AddHours(-1), DateTimeOffset.Now.AddHours(1));
        }

        public void Dispose()
        {
            if (_trusted != null)
            {
                using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(_trusted);
            }
            _crlServer.Dispose();
        }
    }

    /// <summary>
    /// A test that trusts a test root for the current user; skipped on Windows, which asks the user first.
    /// </summary>
    public sealed class UnixFactAttribute : FactAttribute
    {
        public UnixFactAttribute()
        {
            if (OperatingSystem.IsWindows())
            {
                Skip = "trusting a test root asks the user on Windows";
            }
        }
    }
}
