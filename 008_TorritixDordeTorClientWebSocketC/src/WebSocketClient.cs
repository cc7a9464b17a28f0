/*
 * Connects a ClientWebSocket to a server URL, checks the server certificate through a certificate
 * helper, and raises events for connection, errors and received text messages. Connect makes one
 * attempt bounded by a 10 second wait. If the socket is not open, it starts an 8 second retry
 * timer and blocks on a ManualResetEvent for up to the caller's timeout, and a retry tick sets
 * that event once the socket is open. A compare-exchange flag keeps only one ConnectToServer
 * attempt running at a time. Once the socket is open, a background loop raises
 * OnServerMessageReceived for each complete text message, and Disconnect or Dispose stop the timer
 * and close the socket.
 */
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.IO;
using System.Net.WebSockets;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace Torritix.DordeTor.Client.WebSocketClient
{
    [SupportedOSPlatform("windows")]
    /// <summary>
    /// WebSocketClient Setup
    /// it accepts the
    /// Connection String (Ex. "ws://localhost:8080/NativeCore"),
    /// Port Numer (Ex. 8080),
    /// and ServiceName (Ex. "DordeTorClientUIService": default "NativeCore")
    /// to connect to the websocket server and communicate with it
    /// 
    /// </summary>   
    public class WebSocketClient : IWebSocketClient, IDisposable
    {
        private readonly ILogger Logger = LogManager.GetLogger(typeof(WebSocketClient));
        private bool _disposed;
        /// <summary>
        /// 0 when no connect attempt runs and 1 while ConnectToServer holds it; it is changed only
        /// through Interlocked.
        /// </summary>
        private int connectInProgress;
        /// <summary>
        /// Receive buffer of 8388608 bytes (8 MiB) reused by the listener loop; SendMessageAsync
        /// also uses its length as the upper limit for an outgoing message.
        /// </summary>
        private readonly byte[] buffer = new byte[8388608];
        private byte MaxConnectionTimeoutInSec { get; set; } = 30;
        private const byte RETRY_TIMEOUT_INSEC = 8;
        /// <summary>
        /// Milliseconds each synchronous Wait on ConnectToServer allows; a timed-out Wait returns
        /// while the attempt keeps running in the background.
        /// </summary>
        private const int DEFAULT_ASYNC_TIMEOUT = 10000;

        private readonly ICertificateUtilityExtn certificateUtilityExtn = new CertificateUtilityExtn(new CertificateUtility());

        public event EventHandler<string>? OnServerMessageReceived;
        public event EventHandler<WsClientConnectionState>? OnConnected;
        public event EventHandler<WSClientErrorCode>? OnError;
        private ClientWebSocket? WssClient { get; set; }
        private ManualResetEvent? WebSocketClientResetEvent { get; set; }
        private System.Timers.Timer? RetryTimer { get; set; }
        private string Url { get; set; }
        private string CertificatePath { get; set; }
        /// <summary>
        /// Stays false while Connect waits, so retry ticks keep trying; once it is true, a tick
        /// returns without starting an attempt.
        /// </summary>
        private Boolean WebSocketClientResetEventSignalState { get; set; }
        /// <summary>
        /// Blocks for at most about 10 seconds plus maxConnectionTimeOutinSec, and each call ends
        /// in the finally block by raising either OnConnected(Open) or OnError(NotConnected), even
        /// on the early return.
        /// </summary>
        public void Connect(string url, string certificatePath, byte maxConnectionTimeOutinSec = 30)
        {
            try
            {
                Logger.Info("initializing websocket client connection with websocket server started");
                MaxConnectionTimeoutInSec = maxConnectionTimeOutinSec;
                Url = url;
                CertificatePath = certificatePath;
                // If the attempt takes longer than 10 seconds, it keeps running, and its flag
                // makes later calls return at once until it ends.
                ConnectToServer().Wait(DEFAULT_ASYNC_TIMEOUT);
                if (WssClient != null && WssClient.State == WebSocketState.Open)
                {
                    Logger.Info("Websocket client state: " + WssClient.State.ToString());
                    return;
                }
                // The timer starts before the event exists; this is harmless because the first
                // tick only comes 8 seconds later.
                StartRetryTimer();
                WebSocketClientResetEvent = new ManualResetEvent(false);
                WebSocketClientResetEventSignalState = false;
                // Returns true when a signal arrives and false on timeout; with the default of 30
                // seconds, ticks at 8, 16 and 24 seconds get to retry.
                WebSocketClientResetEventSignalState = WebSocketClientResetEvent.WaitOne(new TimeSpan(0, 0, (int)MaxConnectionTimeoutInSec));
                Logger.Info("Websocket client connection signaled value : " + WebSocketClientResetEventSignalState);
                // A tick that is already running when the timer is stopped will return at once
                // rather than start another attempt.
                WebSocketClientResetEventSignalState = true;
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while WebSocket client connecting to WebSocket Server : " + ex.Message);
            }
            finally
            {
                // The timer and the event are released on every path, so no tick outlives the call
                // and no wait handle leaks.
                try
                {
                    StopRetryTimer();
                    DisposeWebSocketClientResetEvent();
                    if (WssClient != null && WssClient.State == WebSocketState.Open)
                    {
                        OnConnected?.Invoke(this, WsClientConnectionState.Open);
                    }
                    else
                    {
                        OnError?.Invoke(this, WSClientErrorCode.NotConnected);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Inner exception occured while creating connection with WebSocket server. Details: " + ex.Message);
                }
                var webSocketState = WssClient != null ? WssClient.State.ToString() : WebSocketState.None.ToString();
                Logger.Info("Websocket client state: " + webSocketState);
            }
        }
        /// <summary>
        /// Stops retries, frees the wait handle, and then blocks with no timeout until the socket
        /// close finishes; errors are logged and not rethrown.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                StopRetryTimer();
                DisposeWebSocketClientResetEvent();
                DisposeWssClientObjectAsync().Wait();
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while disconnecting socket client. Details: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends the message as one text frame; it only logs if the socket is missing or not open,
        /// and it logs exceptions instead of rethrowing them.
        /// </summary>
        public async Task SendMessageAsync(string message)
        {
            try
            {
                if (WssClient == null || WssClient.State != WebSocketState.Open)
                {
                    Logger.Error("Failed to send the message to socket server: socket client is null");
                    return;
                }
                var messageBuffer = Encoding.UTF8.GetBytes(message);
                // The limit applies to UTF-8 bytes, not characters, so a character that encodes to
                // three bytes counts three times.
                if (messageBuffer.Length > buffer.Length)
                {
                    Logger.Error("Message size is greater than expected");
                    OnError?.Invoke(this, WSClientErrorCode.BufferOverSize);
                    return;
                }
                await WssClient.SendAsync(new ArraySegment<byte>(messageBuffer), WebSocketMessageType.Text, true, CancellationToken.None);
                Logger.Info("Message send to socket server sucessfully");
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while sending message: " + ex.Message);
            }
        }

        /// <summary>
        /// Maps WebSocketState to WsClientConnectionState by member name; Aborted has no matching
        /// name, so it reports None, the same as having no socket.
        /// </summary>
        public WsClientConnectionState ConnectionState
        {
            get
            {
                if (WssClient == null)
                {
                    return WsClientConnectionState.None;
                }
                if (!Enum.TryParse(WssClient.State.ToString(), out WsClientConnectionState connectionState))
                {
                    return WsClientConnectionState.None;
                }
                return connectionState;
            }

        }

        /// <summary>
        /// Makes one connection attempt and, on success, wakes a waiting Connect and starts the
        /// receive loop.
        /// </summary>
        private async Task ConnectToServer()
        {
            // If another attempt holds the flag, this call returns at once without waiting, and
            // the caller sees whatever state the socket has.
            if (Interlocked.CompareExchange(ref connectInProgress, 1, 0) != 0)
            {
                return;
            }
            try
            {
                // A ClientWebSocket instance can connect only once, so an existing socket that is
                // not open is disposed and replaced.
                if (WssClient != null)
                {
                    if (WssClient.State == WebSocketState.Open)
                    {
                        Logger.Info($"Websocket client state: {WssClient.State}");
                        return;
                    }

                    else
                    {
                        Logger.Info($"Websocket client state: {WssClient.State}");
                        WssClient.Dispose();
                        WssClient = null;
                    }
                }

                WssClient = new ClientWebSocket();
                // The server certificate is accepted or rejected only by
                // ValidateServerCertificate.
                WssClient.Options.RemoteCertificateValidationCallback = ValidateServerCertificate;
                WssClient.Options.KeepAliveInterval = TimeSpan.FromSeconds(10);
                await WssClient.ConnectAsync(new Uri(Url), CancellationToken.None);
                if (WssClient.State == WebSocketState.Open)
                {
                    Logger.Info("WebSocket Client is connected to server.");
                    // This does nothing unless Connect has already created the event, as it has
                    // during retry ticks.
                    SignalWebSocketClientResetEvent();
                }
                else
                {
                    Logger.Error($"WebSocket Client failed to connect to server with current state as {WssClient.State}");
                    return;
                }
                // The listener runs on the thread pool and its task is discarded; the loop catches
                // its own receive errors.
                _ = Task.Factory.StartNew(() =>
                {
                    return ListeningToIncomingRequest();
                });

            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while connecting to websocket server : " + ex.Message);
            }
            finally
            {
                // The flag is released on every path, including the early returns, so later
                // attempts are not blocked.
                Interlocked.Exchange(ref connectInProgress, 0);
            }
        }

        /// <summary>
        /// Passes the configured certificate path, the presented certificate and chain, and the
        /// local host name to the helper, whose result is the whole decision.
        /// </summary>
        private bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate? certificate, System.Security.Cryptography.X509Certificates.X509Chain? chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return certificateUtilityExtn.ValidateWebSocketCertificate(CertificatePath, certificate, chain, System.Net.Dns.GetHostName());

        }

        /// <summary>
        /// Clears the field after closing, so repeated calls do nothing.
        /// </summary>
        private void DisposeWebSocketClientResetEvent()
        {
            if (WebSocketClientResetEvent != null && !WebSocketClientResetEvent.SafeWaitHandle.IsInvalid)
            {
                WebSocketClientResetEvent.Close();
                WebSocketClientResetEvent.Dispose();
                WebSocketClientResetEvent = null;
            }
        }

        /// <summary>
        /// Reads messages until the socket leaves the Open state, and it uses the shared buffer for
        /// every read.
        /// </summary>
        private async Task ListeningToIncomingRequest()
        {
            using var messageStream = new MemoryStream();
            // A receive error is logged and the loop checks the state again, so it stops only
            // after the socket is no longer open.
            while (WssClient.State == WebSocketState.Open)
            {
                try
                {
                    // A message can arrive in several parts. The parts are collected until
                    // EndOfMessage and then reported as one message.
                    var result = await WssClient.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    // Binary messages match no case and are dropped.
                    switch (result.MessageType)
                    {
                        case WebSocketMessageType.Text:
                            {
                                messageStream.Write(buffer, 0, result.Count);
                                if (!result.EndOfMessage)
                                {
                                    break;
                                }
                                // GetBuffer avoids a copy; only the first Length bytes hold the
                                // message, and SetLength(0) then empties the stream for the next
                                // one while keeping its capacity.
                                var receivedMessage = Encoding.UTF8.GetString(messageStream.GetBuffer(), 0, (int)messageStream.Length);
                                messageStream.SetLength(0);
                                Logger.Debug(receivedMessage);
                                OnServerMessageReceived?.Invoke(this, receivedMessage);
                                break;
                            }
                        case WebSocketMessageType.Close:
                            {
                                // Answers the server's close frame with a normal close and ends
                                // the loop.
                                await WssClient.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                                return;
                            }
                    }
                }
                catch (Exception ex)
                {
                    if (WssClient.CloseStatus != null)
                    {
                        Logger.Error($"Error occurred while receiving message from websocket server. Close status  : {WssClient.CloseStatus} WssClient state : {WssClient.State}");
                    }
                    Logger.Error($"Error occurred while receiving message from websocket server : {ex.Message} socket state : {WssClient.State} InnerException : {ex.InnerException} StackTrace : {ex.StackTrace}");
                }
            }
        }

        /// <summary>
        /// A second call while a timer exists keeps the existing timer, so only one retry schedule
        /// runs.
        /// </summary>
        private void StartRetryTimer()
        {
            if (RetryTimer != null)
            {
                return;
            }

            RetryTimer = new System.Timers.Timer();
            RetryTimer.Elapsed += OnRetryTimerElapsed;
            // 8 seconds gives an interval of 8000 milliseconds.
            RetryTimer.Interval = new TimeSpan(0, 0, RETRY_TIMEOUT_INSEC).TotalMilliseconds;
            RetryTimer.Enabled = true;
            RetryTimer.Start();
        }
        /// <summary>
        /// Unhooks the handler before disposing; a tick already running can still finish its
        /// attempt.
        /// </summary>
        private void StopRetryTimer()
        {
            if (RetryTimer == null)
            {
                return;
            }
            RetryTimer.Enabled = false;
            RetryTimer.Elapsed -= OnRetryTimerElapsed;
            RetryTimer.Stop();
            RetryTimer.Dispose();
            RetryTimer = null;
        }

        /// <summary>
        /// If the socket is open, it wakes Connect; if Connect has finished waiting, it does
        /// nothing; otherwise it makes one attempt and signals on success.
        /// </summary>
        private void OnRetryTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (WssClient != null && WssClient.State == WebSocketState.Open)
            {
                SignalWebSocketClientResetEvent();
                return;
            }
            if (WebSocketClientResetEventSignalState)
            {
                return;
            }

            Logger.Info("Re-trying websocket client connection after failure.");
            // Runs on a thread-pool thread. If an attempt takes longer than the interval, a later
            // tick's call returns at once while that attempt is still running.
            ConnectToServer().Wait(DEFAULT_ASYNC_TIMEOUT);
            if (WssClient != null && WssClient.State == WebSocketState.Open)
            {
                SignalWebSocketClientResetEvent();
            }

        }

        /// <summary>
        /// Closes with NormalClosure and then disposes and clears the socket; it does nothing when
        /// there is no socket.
        /// </summary>
        private async Task DisposeWssClientObjectAsync()
        {
            if (WssClient == null)
            {
                return;
            }
            // Close fails if the socket is not open or already closing. The error is logged and
            // the socket is still disposed and cleared.
            try
            {
                await WssClient.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while closing socket client. Details: " + ex.Message);
            }
            WssClient.Dispose();
            WssClient = null;
        }

        /// <summary>
        /// Checks for a missing or closed handle, so a signal before the event exists or after it
        /// is disposed does nothing.
        /// </summary>
        private void SignalWebSocketClientResetEvent()
        {
            if (WebSocketClientResetEvent != null && !WebSocketClientResetEvent.SafeWaitHandle.IsClosed)
            {
                WebSocketClientResetEvent.Set();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only explicit disposal calls Disconnect; the finalizer path skips it because managed
        /// members may already be finalized, and a second call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                Disconnect();
            }

            _disposed = true;
        }

        ~WebSocketClient()
        {
            Dispose(false);
        }
    }
}
