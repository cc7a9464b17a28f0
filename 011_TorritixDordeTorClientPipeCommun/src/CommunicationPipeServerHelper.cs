using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Provides common operation between the SAC application and SAC plug-in named pipe server.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public sealed class CommunicationPipeServerHelper
    {
        #region Variables

        private readonly ICertificateUtilityExtn CertificateUtilityExtn;

        /// <summary>
        /// Logger instance
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeServerHelper));
        /// <summary>
        /// Volatile so that, with the double-checked lock below, other threads only see a fully
        /// constructed instance.
        /// </summary>
        private static volatile CommunicationPipeServerHelper _instance = null;

        private static readonly object _syncLockObj = new object();
        #endregion variables

        #region Properties

        public static CommunicationPipeServerHelper Instance
        {
            get
            {

                if (_instance == null)
                {
                    lock (_syncLockObj)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited.
                        if (_instance == null)
                        {
                            _instance = new CommunicationPipeServerHelper();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gets or sets the named pipe server object instance
        /// </summary>
        public ICommunicationPipeServer SacPipeServer { get; set; }

        /// <summary>
        /// Gets the API mesaage communicator instance.
        /// </summary>
        public IApiMessageCommunicator ApiMessageCommunicator { get; private set; }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="CommunicationPipeServerHelper"/> class.
        /// </summary>

        private CommunicationPipeServerHelper()
        {
            this.CertificateUtilityExtn = new CertificateUtilityExtn(new CertificateUtility());
        }
        #endregion constructor

        #region Public methods

        /// <summary>
        /// Initializes communication pipe server to listen calls from Connection and Command pipe clients.
        /// </summary>
        public void InitializePipeServer()
        {
            try
            {
                // An existing server is reused. Whichever Initialize method runs first sets the
                // pipe name.
                if (SacPipeServer == null)
                {
                    SacPipeServer = new CommunicationPipeServer(this.CertificateUtilityExtn, "SACCommunicationPipe");
                }

                // The handler is removed before it is added, so initializing twice still handles
                // every message once.
                SacPipeServer.OnMessageReceived -= OnClientMessageReceived;
                SacPipeServer.OnMessageReceived += OnClientMessageReceived;

                SacPipeServer.Start();
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while initializing name pipe server service: " + ex.Message);
            }
        }

        public void InitializeCRMPipeServer()
        {
            try
            {
                // Same reuse as InitializePipeServer: if a server already exists, the CRM pipe
                // name is not applied.
                if (SacPipeServer == null)
                {
                    SacPipeServer = new CommunicationPipeServer(this.CertificateUtilityExtn, "CRMCommunicationPipe");
                }

                SacPipeServer.OnMessageReceived -= OnClientMessageReceived;
                SacPipeServer.OnMessageReceived += OnClientMessageReceived;

                SacPipeServer.Start();
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while initializing name pipe server service: " + ex.Message);
            }
        }
        /// <summary>
        /// Initializes the request executor instance.
        /// </summary>
        /// <param name="apiMessageCommunicator">IApiMessageCommunicator</param>
        public void InitializeApiMessageCommunicator(IApiMessageCommunicator apiMessageCommunicator)
        {
            this.ApiMessageCommunicator = apiMessageCommunicator;
        }

        /// <summary>
        /// Closes the named pipe service.
        /// </summary>
        public void StopPipeService()
        {
            try
            {
                if (SacPipeServer != null)
                {
                    // Stopped before unsubscribing, so a message that arrives during the stop can
                    // still be handled.
                    SacPipeServer.Stop();

                    SacPipeServer.OnMessageReceived -= OnClientMessageReceived;

                    SacPipeServer = null;
                }

                // Once cleared, incoming messages are dropped until a new executor is set.
                this.ApiMessageCommunicator = null;
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while stopping name pipe server service: " + ex.Message);
            }
        }
        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Event triggered when a message is received in pipe server.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Messages received in pipe server.</param>
        private void OnClientMessageReceived(object sender, MessageEventArgs e)
        {
            // A dropped request gets no reply, so a waiting client helper returns its failure
            // string only when its wait ends.
            if (this.ApiMessageCommunicator == null)
            {
                Logger.Debug("Pipe Request executor not set, request processing dropped.");

                return;
            }

            // The executor receives the server so it can send its own reply; this method replies
            // only on failure.
            bool executionStatus = this.ApiMessageCommunicator.ExecuteRequest(SacPipeServer, e.Message);

            if (!executionStatus)
            {
                //return message if the execution fails.
                SacPipeServer.SendMessageAsync("Error: Request failed");
            }

            Logger.Debug("Message processing status by pipe server: " + executionStatus);
        }
        #endregion Private methods
    }
}
