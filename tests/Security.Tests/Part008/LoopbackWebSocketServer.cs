using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace Security.Tests.Part008
{
    /// <summary>
    /// A web-socket server on a loopback port (a free one unless given), plain ws:// or, with a
    /// certificate, wss://. It answers each text message with "echo:" and the message, sent as two
    /// frames for "split", and answers "bye" by closing the socket itself.
    /// </summary>
    public sealed class LoopbackWebSocketServer : IDisposable
    {
        private readonly TcpListener _listener;

        public string Url { get; }

        public LoopbackWebSocketServer(X509Certificate2 certificate = null, int port = 0)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Url = UrlOf(((IPEndPoint)_listener.LocalEndpoint).Port, certificate != null);
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    try
                    {
                        _ = Serve(await _listener.AcceptTcpClientAsync(), certificate);
                    }
                    catch (Exception)
                    {
                        return; // The listener was stopped.
                    }
                }
            });
        }

        public static string UrlOf(int port, bool tls = false) => $"{(tls ? "wss" : "ws")}://127.0.0.1:{port}/NativeCore";

        /// <summary>A loopback port that nothing listens on (until a test starts a server there).</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>A server certificate with its private key, for the name given.</summary>
        public static X509Certificate2 Certificate(string commonName)
        {
            using var key = RSA.Create(2048);
            using var certificate = new CertificateRequest("CN=" + commonName, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now.AddHours(-1), DateTimeOffset.Now.AddHours(1));
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        }

        private static async Task Serve(TcpClient client, X509Certificate2 certificate)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (certificate != null)
                    {
                        var tls = new SslStream(stream);
                        await tls.AuthenticateAsServerAsync(certificate);
                        stream = tls;
                    }
                    // The upgrade request, up to its blank line, then the 101 answer (RFC 6455, 4.2).
                    var request = new StringBuilder();
                    var one = new byte[1];
                    while (!request.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(one) == 1)
                    {
                        request.Append((char)one[0]);
                    }
                    string key = Regex.Match(request.ToString(), @"Sec-WebSocket-Key:\s*(\S+)", RegexOptions.IgnoreCase).Groups[1].Value;
                    string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                    await stream.WriteAsync(Encoding.ASCII.GetBytes(
                        $"HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: {accept}\r\n\r\n"));
                    using var socket = WebSocket.CreateFromStream(stream, true, null, Timeout.InfiniteTimeSpan);
                    var buffer = new byte[4096];
                    while (true)
                    {
                        var result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                        string text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                        if (result.MessageType == WebSocketMessageType.Close || text == "bye")
                        {
                            await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                            return;
                        }
                        if (text == "split")
                        {
                            await socket.SendAsync(Encoding.UTF8.GetBytes("echo:"), WebSocketMessageType.Text, false, CancellationToken.None);
                            await socket.SendAsync(Encoding.UTF8.GetBytes("split"), WebSocketMessageType.Text, true, CancellationToken.None);
                            continue;
                        }
                        await socket.SendAsync(Encoding.UTF8.GetBytes("echo:" + text), WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                }
                catch (Exception)
                {
                    // The client refused the certificate or went away.
                }
            }
        }

        public void Dispose() => _listener.Stop();
    }
}
