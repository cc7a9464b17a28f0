using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.Threading;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Provides common operation between the SAC application and SAC plug-in pipe client service.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CommunicationPipeClientHelper : ICommunicationPipeClientHelper
    {
        #region Variables
        /// <summary>
        /// Returned when the connection fails, when no reply arrives before the wait ends, or when
        /// sending throws.
        /// </summary>
        private const string FAILEDRESPONSE = "ERROR: Response failed";

        private const string SuccessResponse = "Success";

        private readonly ICertificateUtilityExtn certificateUtilityExtn;

        /// <summary>
        /// Logger instance.
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeClientHelper));
        #endregion Variables

        #region Properties

        /// <summary>
        /// Manages synchronization with name pipe client.
        /// </summary>
        private AutoResetEvent PipeClientAutoResetEvent { get; set; }

        /// <summary>
        /// Gets or sets the local pipe client.
        /// </summary>
        public ICommunicationPipeClient PipeClient { get; set; }

        /// <summary>
        /// Gets the recent response message that created from local pipe server.
        /// </summary>
        public string GetRecentResponse { get; private set; } = FAILEDRESPONSE;
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CommunicationPipeClientHelper"/> class.
        /// </summary>
        public CommunicationPipeClientHelper()
        {
            this.certificateUtilityExtn = new CertificateUtilityExtn(new CertificateUtility());
        }
        #endregion Constructor

        #region Public API

        /// <summary>
        ///  Sends request to pipe server and get response message.
        /// </summary>
        /// <param name="requestCommand">Request string</param>
        /// <param name="serverName">Name pipe server name</param>
        /// <param name="isWaitOneRequired">'true' to wait one for receiving response.</param>
        /// <returns>Returns response message from local pipe server</returns>
        public string SendRequest(string requestCommand, string serverName = "SACCommunicationPipe", bool isWaitOneRequired = true)
        {
            try
            {
                Logger.Info("Processing pipe client request started.");

                // A new client is created for every request. The finally block below always
                // disconnects it, so no client outlives a call.
                PipeClient = new CommunicationPipeClient(certificateUtilityExtn, serverName);

                PipeClient.OnMessageReceived += OnPipeClientMessageReceived;

                #region Connect pipe client

                PipeClient.Connect();

                Logger.Info($"PipeClient connection status: {PipeClient.IsConnected}");

                // If the connection fails, the failure string is returned, but the finally block
                // still runs the close and its delay.
                if (PipeClient == null || !PipeClient.IsConnected)
                {
                    return FAILEDRESPONSE;
                }

                #endregion Connect pipe client

                #region Send request to name pipe server

                // Reset before sending so a timed-out wait returns the failure string and not the
                // reply from an earlier request.
                GetRecentResponse = FAILEDRESPONSE;

                // Created before the send so a reply that arrives at once finds the event to
                // signal. Without it, the handler would skip Set and the wait would run its full
                // length.
                PipeClientAutoResetEvent = new AutoResetEvent(false);

                PipeClient.SendMessageAsync(requestCommand);

                if (isWaitOneRequired)
                {
                    // Waits at most 1 minute 30 seconds. The result of WaitOne is ignored; on
                    // timeout the response is whatever the handler last stored, normally the
                    // failure string.
                    PipeClientAutoResetEvent.WaitOne(new TimeSpan(0, 1, 30));
                }
                else
                {
                    // Reports success without any reply from the server.
                    GetRecentResponse = SuccessResponse;
                }
                #endregion Send request to name pipe server
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while processing pipe client request. Details: " + ex.Message);
            }
            finally
            {
                CloseClientPipe();
                Logger.Info("Processing pipe client request completed.");
            }
            return GetRecentResponse;
        }

        /// <summary>
        /// Disconnect the local pipe client communication.
        /// </summary>
        public void ClosePipe()
        {
            CloseClientPipe();
        }

        #endregion Public API

        #region Private API

        /// <summary>
        /// Closes the client pipe connection.
        /// </summary>
        private void CloseClientPipe()
        {
            try
            {
                // Read before Disconnect, which changes the connection state.
                bool pipeConnectionStatus = PipeClient.IsConnected;

                if (PipeClient != null)
                {
                    // Unsubscribed first so a late reply can no longer overwrite the response of
                    // this helper.
                    PipeClient.OnMessageReceived -= OnPipeClientMessageReceived;

                    PipeClient.Disconnect();
                }

                DisposePipeClientAutoResetEvent();

                if (!pipeConnectionStatus)
                {
                    // When the pipe was not connected, the caller is blocked five more seconds.
                    // This runs in the finally block of SendRequest, so a failed connect returns
                    // only after this delay.
                    Thread.Sleep(5000);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while closing name pipe client : " + ex.Message);
            }
        }

        /// <summary>
        /// Disposes the pipe client auto reset event object instance.
        /// </summary>
        private void DisposePipeClientAutoResetEvent()
        {
            if (PipeClientAutoResetEvent != null && !PipeClientAutoResetEvent.SafeWaitHandle.IsInvalid)
            {
                PipeClientAutoResetEvent.Close();

                PipeClientAutoResetEvent.Dispose();

                // Cleared so the message handler's null check skips Set once the event is
                // disposed.
                PipeClientAutoResetEvent = null;
            }
        }

        /// <summary>
        /// Event triggered when a message is received in pipe client.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Messages received in pipe client.</param>
        private void OnPipeClientMessageReceived(object sender, MessageEventArgs e)
        {
            // A null event argument is stored as the failure string.
            GetRecentResponse = e != null ? e.Message : FAILEDRESPONSE;

            // A reply can arrive after CloseClientPipe has disposed the event, so Set is only
            // called on a live handle.
            if (PipeClientAutoResetEvent != null && !PipeClientAutoResetEvent.SafeWaitHandle.IsClosed)
            {
                PipeClientAutoResetEvent.Set();
            }
        }
        #endregion Private API
    }
}
