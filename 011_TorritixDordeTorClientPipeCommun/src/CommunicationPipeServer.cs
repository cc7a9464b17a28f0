using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.IO.Pipes;
using System.Threading.Tasks;
using System.Runtime.Versioning;
using System.Linq;
using System.Collections.Generic;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Provides a named pipe server in DordeTor.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CommunicationPipeServer : ICommunicationPipeServer
    {
        /// <summary>
        /// The server stream.
        /// </summary>
        private NamedPipeServerStream _serverPipeStream;

        /// <summary>
        /// Used only to record the self-heal status when a client fails signature validation.
        /// </summary>
        private readonly RegistryUtility _registryUtility;

        /// <summary>
        /// Invoked when message is received by server.
        /// </summary>
        public event EventHandler<MessageEventArgs> OnMessageReceived;

        /// <summary>
        /// Invoked when client is connected.
        /// </summary>
        public event EventHandler<EventArgs> OnConnected;

        /// <summary>
        /// Invoked when client is disconnected.
        /// </summary>
        public event EventHandler<EventArgs> OnPipeClosed;

        /// <summary>
        /// Logger instance.
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeServer));

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CommunicationPipeServer"/> class.
        /// </summary>
        /// <param name="certificateUtilityExtn">ICertificateUtilityExtn</param>
        /// <param name="pipeName">Pipe server name.</param>
        /// <param name="requiredCertificateList">Expected certificate name.</param>
        public CommunicationPipeServer(ICertificateUtilityExtn certificateUtilityExtn, string pipeName, List<string> requiredCertificateList = null)
        {
            // The constructor opens no pipe; Start creates the stream.
            PipeName = pipeName;
            SecurityProvider = new CommunicationPipeSecurity();
            SignatureVerifier = new CommunicationPipeSignatureVerifier(certificateUtilityExtn, requiredCertificateList);
            _registryUtility = new RegistryUtility();
        }

        #endregion Constructor  

        #region Public API

        /// <summary>
        /// Gets the pipe connection status
        /// </summary>
        public bool IsConnected
        {
            get { return _serverPipeStream != null && _serverPipeStream.IsConnected; }
        }

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        public string PipeName { get; private set; }

        /// <summary>
        /// Method to start named pipe server. 
        /// </summary>
        public void Start()
        {
            // Failures are only logged, so a caller cannot tell from Start whether the pipe
            // exists. With one instance allowed, a second server with the same name fails here.
            try
            {
                StartPipeServer();

                Logger.Info("DordeTor pipe server started.");
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to start DordeTor pipe server: " + ex.Message);
            }
        }

        /// <summary>
        /// Method to stop named pipe server
        /// </summary>
        public void Stop()
        {
            try
            {
                StopPipeServer();

                Logger.Info("DordeTor pipe server stopped");
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while stopping Namepipe server : " + ex.Message);
            }
        }


        /// <summary>
        /// Sends asynchronous message to named pipe client.
        /// </summary>
        /// <param name="message">message</param>
        /// <returns><see cref="Task"/></returns>
        public Task SendByteMessageAsync(byte[] message)
        {
            return SendAsync(message);
        }


        /// <summary>
        /// Sends asynchronous message to named pipe client.
        /// </summary>
        /// <param name="message">message</param>
        /// <returns><see cref="Task"/></returns>
        public Task SendMessageAsync(string message)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message);
            return SendAsync(bytes);
        }

        #endregion Public API

        #region Private API

        /// <summary>
        /// The pipe security object reference.
        /// </summary>
        private CommunicationPipeSecurity SecurityProvider { get; set; }

        /// <summary>
        /// Gets or sets the signature verifier.
        /// </summary>
        public ICommunicationPipeSignatureVerifier SignatureVerifier { get; set; }

        /// <summary>
        /// Method to create and start pipe server
        /// </summary>
        private void StartPipeServer()
        {
            // Allows one instance, message mode and 4096-byte buffers. The handle is not inherited
            // by child processes. Asynchronous lets the connection wait and reads run on
            // overlapped I/O.
            _serverPipeStream = NamedPipeServerStreamAcl.Create(
                PipeName,
                PipeDirection.InOut,
                1,
                PipeTransmissionMode.Message,
                PipeOptions.Asynchronous,
                CommunicationConstant.NAMEPIPE_BUFFER_SIZE, CommunicationConstant.NAMEPIPE_BUFFER_SIZE, SecurityProvider.GetPipeAccessRule(), HandleInheritability.None);
            // OnPipeConnected runs when a client connects, and also when the stream is closed
            // while waiting.
            _serverPipeStream.BeginWaitForConnection(OnPipeConnected, null);
        }

        /// <summary>
        /// Closes the named pipe
        /// </summary>
        private void StopPipeServer()
        {
            if (_serverPipeStream == null)
                return;

            _serverPipeStream.Close();
            _serverPipeStream.Dispose();
            // Cleared after Close, so a pending callback may still see the disposed stream and hit
            // ObjectDisposedException, which OnPipeConnected catches.
            _serverPipeStream = null;
        }

        /// <summary>
        /// Method to restart named pipe server. 
        /// </summary>
        private void RestartPipeServer()
        {
            // Only one instance is allowed, so the old stream must be closed before one with the
            // same name can be created. This runs on the thread pool so the pipe callback that
            // calls it is not blocked.
            Task.Run(() =>
            {
                StopPipeServer();

                StartPipeServer();
                Logger.Debug("DordeTor pipe server restarted");
            });
        }

        /// <summary>
        /// Callback when is pipe server connectd.
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnPipeConnected(IAsyncResult asyncResult)
        {
            try
            {
                if (_serverPipeStream == null)
                {
                    return;
                }

                // Worked out first. A client is rejected only when the signature check returns
                // ERROR and this exclusion does not apply.
                bool canExcludeMsiTorritixSignValidation = SignatureVerifier.CanExcludeMsiTorritixSignValidation(_serverPipeStream);

                if (SignatureVerifier.IsNamePipeClientIsSignedByTorritix(_serverPipeStream) == EReturnCode.ERROR && !canExcludeMsiTorritixSignValidation)
                {
                    Logger.Error("Connection dropped: Namepipe client certificate validation failed");

                    // A rejected client is never passed to OnConnected or read from; closing the
                    // stream drops it.
                    RestartPipeServer();

                    _registryUtility?.SetPropertyValue(ERegistryKey.MsiSelfHealStartStatus.ToString(), "False");

                    return;
                }

                // Completes the BeginWaitForConnection from StartPipeServer.
                _serverPipeStream?.EndWaitForConnection(asyncResult);

                OnConnected?.Invoke(this, new EventArgs());

                StartByteReader();
            }
            catch (ObjectDisposedException ex)
            {
                Logger.Error("Exception occurred while reading client byte stream - ObjectDisposedException:" + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while reading client byte stream:" + ex.Message);
            }
        }

        /// <summary>
        /// Sends the message to client.
        /// </summary>
        /// <param name="bytes">Message.</param>
        ///  <returns><see cref="Task"/></returns>
        private Task SendAsync(byte[] bytes)
        {
            // Returns null, not a completed task, when no server or client exists, so awaiting
            // callers must check for null.
            Task task = null;
            try
            {
                if (_serverPipeStream == null)
                {
                    Logger.Debug("Server is not started, message could not send");
                    return task;
                }

                if (!_serverPipeStream.IsConnected)
                {
                    Logger.Debug("Message could not send, no client connected");
                    return task;
                }

                task = WriteBytesAsync(bytes);
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception occurred while sending message to client: {ex.Message} ,client connected {_serverPipeStream?.IsConnected}");
            }
            return task;
        }

        /// <summary>
        /// Writes a bytes to stream.
        /// </summary>
        /// <param name="bytes">bytes</param>
        /// <returns><see cref="Task"/></returns>
        private Task WriteBytesAsync(byte[] bytes)
        {
            Task task = null;
            Logger.Info("Start of write while sending data to client.");
            byte[] byteLengthInBytes = FrameHeader(bytes);
            byte[] response = byteLengthInBytes.Concat(bytes).ToArray();
            Logger.Info($"ByteLength : {byteLengthInBytes}, IsClientConnected : {_serverPipeStream.IsConnected}");
            if (_serverPipeStream.IsConnected && _serverPipeStream.CanWrite)
            {
                // Not awaited here; the task is handed to the caller and stays null if the stream
                // cannot be written.
                task = _serverPipeStream.WriteAsync(response, 0, response.Length);
            }
            Logger.Info($"End of write while sending data to client, IsClientConnected : {_serverPipeStream.IsConnected}");
            return task;
        }

        /// <summary>
        /// The frame header of a payload; clients write the same header.
        /// </summary>
        internal static byte[] FrameHeader(byte[] bytes)
        {
            // Frame header: the payload length in decimal, zero-padded to four UTF-8 digits, e.g.
            // 37 bytes gives "0037". The reader takes exactly four header bytes, so the header
            // only frames payloads of 0 to 9999 bytes.
            return System.Text.Encoding.UTF8.GetBytes(bytes.Length.ToString().PadLeft(4, '0'));
        }

        /// <summary>
        /// The payload length a frame header gives.
        /// </summary>
        internal static int FrameLength(byte[] packetLength)
        {
            // A header that does not parse leaves dataLength at 0.
            int.TryParse(System.Text.Encoding.UTF8.GetString(packetLength).TrimEnd('\0'), out int dataLength);
            return dataLength;
        }

        /// <summary>
        /// Starts to reads a bytes from client.
        /// </summary>       
        private void StartByteReader()
        {
            StartByteReader(byteString =>
            {
                string responseString = System.Text.Encoding.UTF8.GetString(byteString);

                // The buffer is zero-filled and a short read leaves its tail unset, so trailing
                // NUL bytes are removed.
                responseString = responseString.TrimEnd('\0');

                OnMessageReceived?.Invoke(this, new MessageEventArgs(responseString));
            });
        }

        /// <summary>
        /// Starts to reads a bytes from client.
        /// </summary>
        /// <param name="packetReceived">Received bytes.</param>
        private void StartByteReader(Action<byte[]> packetReceived)
        {
            // Must match the four-byte header written by WriteBytesAsync.
            int packetSize = 4;
            byte[] packetLength = new byte[packetSize];
            if (_serverPipeStream != null && !_serverPipeStream.SafePipeHandle.IsClosed)
            {
                Task.Run(() =>
                 {
                     int readByteLenth = _serverPipeStream.ReadAsync(packetLength, 0, packetSize).ConfigureAwait(true).GetAwaiter().GetResult();

                     // Zero bytes means the client closed its end. The server restarts so the next
                     // client can connect.
                     if (readByteLenth == 0)
                     {
                         OnPipeClosed?.Invoke(this, EventArgs.Empty);
                         if (_serverPipeStream == null)
                         {
                             return;
                         }
                         RestartPipeServer();
                         return;
                     }
                     if (_serverPipeStream == null || !_serverPipeStream.IsConnected)
                     {
                         return;
                     }

                     int dataLength = FrameLength(packetLength);

                     byte[] data = new byte[dataLength];

                     CalculateLengthOfPacketReceived(packetReceived, readByteLenth, dataLength, data);
                 });
            }
        }

        /// <summary>
        /// Method to calculate the length of received packet
        /// </summary>
        /// <param name="packetReceived">Packet received</param>
        /// <param name="len">Number of bytes read</param>
        /// <param name="dataLength">Length of data</param>
        /// <param name="data">Buffer for the received data</param>
        int CalculateLengthOfPacketReceived(Action<byte[]> packetReceived, int len, int dataLength, byte[] data)
        {
            if (_serverPipeStream != null && !_serverPipeStream.SafePipeHandle.IsClosed)
            {
                // The next header is read only after this packet is handed on. Messages are
                // therefore processed one at a time, in order.
                _serverPipeStream?.ReadAsync(data, 0, dataLength).ContinueWith(continueReaderTask =>
                {
                    try
                    {
                        len = continueReaderTask.Result;

                        if (len == 0)
                        {
                            // Reports the closed pipe and restarts the server, as the header path
                            // does.
                            OnPipeClosed?.Invoke(this, EventArgs.Empty);
                            if (_serverPipeStream != null)
                            {
                                RestartPipeServer();
                            }
                        }
                        else
                        {
                            packetReceived.Invoke(data);

                            if (_serverPipeStream != null && !_serverPipeStream.SafePipeHandle.IsClosed)
                            {
                                StartByteReader(packetReceived);
                            }
                        }
                    }
                    catch (ObjectDisposedException ex)
                    {
                        Logger.Error("Error occurred while reading client byte stream: " + ex.Message);
                    }
                });
            }
            // Returns the header byte count passed in; the payload read has not finished at this
            // point.
            return len;
        }
        #endregion Private API
    }
}
