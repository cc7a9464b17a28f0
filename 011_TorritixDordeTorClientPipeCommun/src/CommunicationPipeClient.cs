using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Provides a named pipe client in DordeTor: the other end of <see cref="CommunicationPipeServer"/>.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CommunicationPipeClient : ICommunicationPipeClient
    {
        #region Variables

        /// <summary>
        /// How long Connect waits for the server's pipe, in milliseconds.
        /// </summary>
        private const int ConnectTimeout = 5000;

        /// <summary>
        /// Size of the frame header written by the server.
        /// </summary>
        private const int FrameHeaderSize = 4;

        /// <summary>
        /// The client stream.
        /// </summary>
        private NamedPipeClientStream _clientPipeStream;

        /// <summary>
        /// Checks that the server's process is signed by Torritix.
        /// </summary>
        private readonly ICommunicationPipeSignatureVerifier _signatureVerifier;

        /// <summary>
        /// Logger instance.
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeClient));

        /// <summary>
        /// Invoked when a message is received from the server.
        /// </summary>
        public event EventHandler<MessageEventArgs> OnMessageReceived;

        /// <summary>
        /// Invoked when the server closes the pipe or drops this client.
        /// </summary>
        public event EventHandler<EventArgs> OnPipeClosed;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CommunicationPipeClient"/> class.
        /// </summary>
        /// <param name="certificateUtilityExtn">ICertificateUtilityExtn</param>
        /// <param name="pipeName">Pipe server name.</param>
        public CommunicationPipeClient(ICertificateUtilityExtn certificateUtilityExtn, string pipeName)
        {
            // The constructor opens no pipe; Connect creates the stream.
            PipeName = pipeName;
            _signatureVerifier = new CommunicationPipeSignatureVerifier(certificateUtilityExtn);
        }

        #endregion Constructor

        #region Public API

        /// <summary>
        /// Gets the pipe connection status.
        /// </summary>
        public bool IsConnected
        {
            get { return _clientPipeStream != null && _clientPipeStream.IsConnected; }
        }

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        public string PipeName { get; private set; }

        /// <summary>
        /// Connects to the local pipe server and starts reading its messages. A server whose
        /// process is not signed by an allowed publisher is disconnected at once; failures are only logged
        /// and leave <see cref="IsConnected"/> false.
        /// </summary>
        public void Connect()
        {
            try
            {
                _clientPipeStream = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                _clientPipeStream.Connect(ConnectTimeout);

                if (_signatureVerifier.IsNamePipeServerIsSignedByTorritix(_clientPipeStream) != EReturnCode.SUCCESS)
                {
                    Logger.Error("Connection dropped: Namepipe server certificate validation failed");
                    Disconnect();
                    return;
                }

                // The server writes one message a frame.
                _clientPipeStream.ReadMode = PipeTransmissionMode.Message;

                StartReader(_clientPipeStream);

                Logger.Info($"DordeTor pipe client connected to {PipeName}.");
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to connect DordeTor pipe client: " + ex.Message);
                Disconnect();
            }
        }

        /// <summary>
        /// Closes the pipe.
        /// </summary>
        public void Disconnect()
        {
            NamedPipeClientStream pipeStream = _clientPipeStream;
            _clientPipeStream = null;
            pipeStream?.Dispose();
        }

        /// <summary>
        /// Sends asynchronous message to the named pipe server, framed as the server frames its
        /// replies.
        /// </summary>
        /// <param name="message">message</param>
        /// <returns><see cref="Task"/>; a completed one when the pipe is not connected.</returns>
        public Task SendMessageAsync(string message)
        {
            NamedPipeClientStream pipeStream = _clientPipeStream;
            if (pipeStream == null || !pipeStream.IsConnected)
            {
                Logger.Debug("Message could not send, pipe client not connected");
                return Task.CompletedTask;
            }

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message);
            byte[] request = CommunicationPipeServer.FrameHeader(bytes).Concat(bytes).ToArray();
            return pipeStream.WriteAsync(request, 0, request.Length);
        }

        #endregion Public API

        #region Private API

        /// <summary>
        /// Reads the server's messages, one at a time and in order, until the pipe closes.
        /// </summary>
        private void StartReader(NamedPipeClientStream pipeStream)
        {
            Task.Run(async () =>
            {
                try
                {
                    string message;
                    while ((message = await ReadMessageAsync(pipeStream)) != null)
                    {
                        OnMessageReceived?.Invoke(this, new MessageEventArgs(message));
                    }
                }
                catch (Exception ex)
                {
                    // A broken or disposed pipe ends the read like a closed one.
                    Logger.Debug("Pipe client read ended: " + ex.Message);
                }
                OnPipeClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Reads one frame: the four-digit length header, then that many bytes of UTF-8 payload.
        /// </summary>
        /// <returns>The message, or null when the stream ends first.</returns>
        internal static async Task<string> ReadMessageAsync(Stream stream)
        {
            byte[] header = new byte[FrameHeaderSize];
            if (await stream.ReadAtLeastAsync(header, FrameHeaderSize, false) < FrameHeaderSize)
            {
                return null;
            }

            byte[] data = new byte[CommunicationPipeServer.FrameLength(header)];
            if (await stream.ReadAtLeastAsync(data, data.Length, false) < data.Length)
            {
                return null;
            }

            return System.Text.Encoding.UTF8.GetString(data);
        }

        #endregion Private API
    }
}
