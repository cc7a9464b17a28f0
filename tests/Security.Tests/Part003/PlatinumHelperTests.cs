using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Helpers;
using Torritix.Pla.LogFile.Capture.SDK.Methods;
using Xunit;

namespace Security.Tests.Part003
{
    public class PlatinumHelperTests
    {
        /// <summary>A loopback HTTP server on a free port that records each request and answers it.</summary>
        private sealed class Loopback : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public string Prefix { get; }
            public ConcurrentQueue<(string Path, NameValueCollection Headers, string Body)> Requests { get; } = new();

            public Loopback(Func<string, (int Status, string Body)> answer)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Prefix = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                _listener.Prefixes.Add(Prefix);
                _listener.Start();
                Task.Run(() =>
                {
                    while (true)
                    {
                        HttpListenerContext ctx;
                        try { ctx = _listener.GetContext(); } catch { return; }
                        var path = ctx.Request.Url.AbsolutePath;
                        Requests.Enqueue((path, ctx.Request.Headers, new StreamReader(ctx.Request.InputStream).ReadToEnd()));
                        var (status, body) = answer(path);
                        ctx.Response.StatusCode = status;
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                        ctx.Response.Close();
                    }
                });
            }

            public void Dispose() => _listener.Close();
        }

        private static readonly DeviceProfile Device = new DeviceProfile
        {
            SerialNumber = "SN1", ServiceTag = "ST1", Model = "M1", OsProfile = new OsProfile { GeoId = "244" }
        };

        private static ErrorTrackingPolicy Policy(string url) =>
            new ErrorTrackingPolicy { EndPointURL = url, EndPointPath = "token", ApiKey = "pk", Secret = "ps" };

        [Fact]
        public void SendPlatinumComplexEvent_SignsTheTokenRequestThenPostsTheEventToTheReturnedApiUrl()
        {
            Loopback server = null;
            server = new Loopback(path => path == "/token" ? (200, JsonConvert.SerializeObject(new { ApiUrl = server.Prefix + "api/" })) : (200, "{}"));
            using var _ = server;

            new PlatinumHelper().SendPlatinumComplexEvent(Policy(server.Prefix), new LogFileClientConfiguration(), Device,
                new Dictionary<string, string> { { "k", "v" } }, "TAG1");

            var requests = server.Requests.ToArray();
            Assert.Equal(new[] { "/token", "/api/LogComplexEvent" }, requests.Select(r => r.Path));
            var token = JObject.Parse(requests[0].Body);
            Assert.Equal(("SN1", "244"), ((string)token["SerialNumber"], (string)token["GeoID"]));
            Assert.Equal("pk", requests[0].Headers["PlatinumAuthorizationKey"]);
            Assert.Equal(HmacHelper.GenerateHmac("ps", new NameValueCollection { { "Entropy", (string)token["Entropy"] }, { "SerialNumber", "SN1" } }),
                requests[0].Headers["PlatinumHmac"]);
            var evt = JObject.Parse((string)JObject.Parse(requests[1].Body)["EventJson"]);
            Assert.Equal(("TAG1", "SN1", "v"), ((string)evt["ET"], (string)evt["SN"], (string)evt["EV"]["k"]));
        }

        [Fact]
        public void SendPlatinumComplexEvent_SendsNothingWithoutASecretAndNoEventWhenTheTokenIsRefused()
        {
            using var server = new Loopback(_ => (500, "{}"));
            var helper = new PlatinumHelper();
            var noSecret = Policy(server.Prefix);
            noSecret.Secret = "";

            helper.SendPlatinumComplexEvent(noSecret, new LogFileClientConfiguration(), Device, new Dictionary<string, string>(), "TAG1");
            Assert.Empty(server.Requests);

            helper.SendPlatinumComplexEvent(Policy(server.Prefix), new LogFileClientConfiguration(), Device, new Dictionary<string, string>(), "TAG1");
            Assert.Equal(new[] { "/token" }, server.Requests.Select(r => r.Path));
        }
    }
}
