using System.Collections.Concurrent;
using System.Diagnostics;
using Torritix.DordeTor.Client.WebSocketClient;
using Xunit;

namespace Security.Tests.Part008
{
    /// <summary>The client with what its events raised.</summary>
    internal sealed class RecordingClient : IDisposable
    {
        public WebSocketClient Client { get; } = new();
        public BlockingCollection<string> Messages { get; } = new();
        public ConcurrentQueue<WsClientConnectionState> Connected { get; } = new();
        public ConcurrentQueue<WSClientErrorCode> Errors { get; } = new();

        public RecordingClient()
        {
            Client.OnServerMessageReceived += (_, message) => Messages.Add(message);
            Client.OnConnected += (_, state) => Connected.Enqueue(state);
            Client.OnError += (_, error) => Errors.Enqueue(error);
        }

        public string NextMessage()
        {
            Assert.True(Messages.TryTake(out string message, TimeSpan.FromSeconds(10)), "no message from the server");
            return message;
        }

        public void Dispose() => Client.Dispose();
    }

    public class WebSocketClientTests
    {
        private static readonly string Host = System.Net.Dns.GetHostName();

        [Fact]
        public void Connect_SendsAndReceivesText_ThenDisconnects()
        {
            using var server = new LoopbackWebSocketServer();
            using var recording = new RecordingClient();
            var client = recording.Client;
            Assert.Equal(WsClientConnectionState.None, client.ConnectionState);

            client.Connect(server.Url, null, 5);

            Assert.Equal(new[] { WsClientConnectionState.Open }, recording.Connected);
            Assert.Empty(recording.Errors);
            Assert.Equal(WsClientConnectionState.Open, client.ConnectionState);
            client.SendMessageAsync("hello é").Wait();
            Assert.Equal("echo:hello é", recording.NextMessage());
            client.SendMessageAsync("split").Wait();
            Assert.Equal("echo:split", recording.NextMessage());
            client.Disconnect();
            Assert.Equal(WsClientConnectionState.None, client.ConnectionState);
        }

        [Fact]
        public void Connect_ToNoServer_EndsInNotConnectedWhenItsTimeoutRunsOut()
        {
            using var recording = new RecordingClient();
            var watch = Stopwatch.StartNew();

            recording.Client.Connect(LoopbackWebSocketServer.UrlOf(LoopbackWebSocketServer.FreePort()), null, 1);

            Assert.InRange(watch.Elapsed.TotalSeconds, 0.9, 8);
            Assert.Equal(new[] { WSClientErrorCode.NotConnected }, recording.Errors);
            Assert.Empty(recording.Connected);
            recording.Client.SendMessageAsync("lost").Wait();
            recording.Client.Disconnect();
        }

        [Fact]
        public void Connect_OverTls_TakesOnlyTheCertificateOfThisHostWithThePinnedThumbprint()
        {
            using var certificate = LoopbackWebSocketServer.Certificate(Host);
            using var server = new LoopbackWebSocketServer(certificate);
            using var pinned = new RecordingClient();
            using var other = new RecordingClient();

            other.Client.Connect(server.Url, LoopbackWebSocketServer.Certificate(Host).Thumbprint, 1);
            pinned.Client.Connect(server.Url, certificate.Thumbprint, 5);

            Assert.Equal(new[] { WSClientErrorCode.NotConnected }, other.Errors);
            Assert.Equal(new[] { WsClientConnectionState.Open }, pinned.Connected);
            pinned.Client.SendMessageAsync("over tls").Wait();
            Assert.Equal("echo:over tls", pinned.NextMessage());
        }

        [Fact]
        public void SendMessageAsync_RefusesAMessageOfMoreBytesThanTheBuffer()
        {
            using var server = new LoopbackWebSocketServer();
            using var recording = new RecordingClient();
            recording.Client.Connect(server.Url, null, 5);

            // 4 Mi + 1 two-byte characters: fewer characters than the 8 MiB buffer, more bytes.
            recording.Client.SendMessageAsync(new string('é', 4 * 1024 * 1024 + 1)).Wait();
            recording.Client.SendMessageAsync("after").Wait();

            Assert.Equal(new[] { WSClientErrorCode.BufferOverSize }, recording.Errors);
            Assert.Equal("echo:after", recording.NextMessage());
        }

        [Fact]
        public void ServerClose_IsAnsweredAndLeavesTheClientClosed()
        {
            using var server = new LoopbackWebSocketServer();
            using var recording = new RecordingClient();
            recording.Client.Connect(server.Url, null, 5);

            recording.Client.SendMessageAsync("bye").Wait();

            Assert.True(SpinWait.SpinUntil(() => recording.Client.ConnectionState == WsClientConnectionState.Closed, 10000));
            recording.Client.Disconnect();
            Assert.Equal(WsClientConnectionState.None, recording.Client.ConnectionState);
        }
    }

    public class WebSocketClientRetryTests
    {
        [Fact]
        public void Connect_RetriesUntilTheServerComesUp()
        {
            int port = LoopbackWebSocketServer.FreePort();
            using var recording = new RecordingClient();
            LoopbackWebSocketServer server = null;
            _ = Task.Delay(1000).ContinueWith(_ => server = new LoopbackWebSocketServer(port: port));
            var watch = Stopwatch.StartNew();

            try
            {
                recording.Client.Connect(LoopbackWebSocketServer.UrlOf(port), null, 30);

                Assert.Equal(new[] { WsClientConnectionState.Open }, recording.Connected);
                Assert.InRange(watch.Elapsed.TotalSeconds, 7, 20); // the first retry, 8 s on
            }
            finally
            {
                recording.Dispose();
                server?.Dispose();
            }
        }
    }
}
