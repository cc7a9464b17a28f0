using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.RPC.Transport.Extensions;
using Torritix.RPC.Transport.Helpers;
using Torritix.RPC.Transport.Interfaces;
using Torritix.RPC.Transport.Security;
using Torritix.RPC.Transport.Wrappers;
using Microsoft;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Security;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Principal;
using System.Threading;

namespace Torritix.RPC.Transport
{
   /// <summary>
   /// This class provides the core logic for validating the named pipes process / pipe stream.
   /// </summary>
   public class PipeSecurityHelper : Interfaces.IPipeVerifier
   {
      /// <summary>
      /// Created once in the constructor and shared by every ValidateProcess call, so tests can
      /// swap in a fake process source.
      /// </summary>
      readonly ProcessWrapperFactory ProcessWrapperFactory;

      /// <summary>
      /// Read on every connection, so the transport security level and the process verifier apply
      /// the same way to each pipe the helper secures.
      /// </summary>
      IPipeSecuritySettings SecuritySettings { get; set; }

      /// <summary>
      /// Tracesource for logging
      /// </summary>
      TraceSource TraceSource { get; set; }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pipeSecuritySettings">A container of security settings for named pipe transport. When trust validation < verify is enabled, a locking mechanism is part of its verification logic to prevent TOCTOU</param>
      /// <param name="traceSource">TraceSource to use for logging. If not passed in then the default implementation will be used</param>
      /// <param name="processWrapperFactory">Injectable implementation for dependancy injection and unit test override. If none is provided then the default is used.</param>
      public PipeSecurityHelper(IPipeSecuritySettings pipeSecuritySettings, TraceSource traceSource = null, ProcessWrapperFactory processWrapperFactory = null)
      {
         Requires.NotNull(pipeSecuritySettings, nameof(pipeSecuritySettings));

         SecuritySettings = pipeSecuritySettings;

         // Any trace source passed in wins; without one, a default source named after this class
         // is used, so later logging never has a null sink.
         TraceSource = traceSource ?? (TraceSource = DefaultTraceSource.Default("PipeSecurityHelper"));

         // The default factory builds real process and module wrappers. A test can pass its own
         // factory so that no real process is touched.
         ProcessWrapperFactory = processWrapperFactory ?? new ProcessWrapperFactory(new ProcessModuleWrapperFactory());
      }

      /// <summary>
      /// Verifying the connection between the server and a client(s) and return a secure stream. All acl and tamper verification checks are applied.
      /// </summary>
      /// <param name="originalServerStream">The named pipe server stream to be validated and secured.</param>
      /// <param name="cancellationToken">standard cancellation source</param>
      /// <returns>ConnectionInfo containing the verified named pipe stream</returns>
      /// <exception cref="InvalidProgramException">Thrown on verification failure</exception>
      /// <exception cref="OperationCanceledException">Thrown if a cancellation request is received.</exception>
      /// <exception cref="Exception">Thrown if there is an exception dealing with the passed in stream.</exception>
      public ConnectionInfo ValidateAndSecureStream(NamedPipeServerStream originalServerStream, CancellationToken cancellationToken)
      {
         // A null stream fails here, before the try block, so it is not logged as a validation
         // error.
         Requires.NotNull(originalServerStream, nameof(originalServerStream));

         try
         {
            cancellationToken.ThrowIfCancellationRequested();

            var transportContext = new PipeTransportContext();
            var fullDuplexPipeStream = new FullDuplexPipeStream();

            // The peer's executable must be verified before any handshake. Authenticating first
            // would exchange credentials with a process that has not been checked yet.
            if (VerifyClient(originalServerStream, cancellationToken, ref transportContext))
            {
               // This returns null when the pipe has disconnected or the negotiated protection is
               // weaker than configured, and that fails the validation like a refused client.
               var authenticatedStream = CreateSecureServer(originalServerStream, cancellationToken, ref transportContext)
                  ?? throw new InvalidProgramException($"Unable to secure the stream to the client process!");

               // The process id is read only after both checks succeed, so ConnectionInfo never
               // reports a peer that failed validation.
               transportContext.ProcessId = ProcessHelper.GetPipeClientProcessID_PipeServer(originalServerStream, cancellationToken, TraceSource).ToString();

               fullDuplexPipeStream.FullDuplexStream = authenticatedStream;
               fullDuplexPipeStream.IsDuplex = true;

               return new ConnectionInfo(fullDuplexPipeStream, transportContext);
            }
            else
            {
               // Only a false result from VerifyClient gets here; exceptions from the checks pass
               // through unchanged. The catch below logs this case and rethrows it.
               throw new InvalidProgramException($"Unable to validate the client process!");
            }
         }
         catch (InvalidProgramException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperErrorValidatingClient, $"InvalidProgramException occurred in {nameof(ValidateAndSecureStream)} (for named pipe server) ");
            throw;
         }
         catch (OperationCanceledException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"OperationCanceledException occurred in {nameof(ValidateAndSecureStream)} (for named pipe server) ");
            throw;
         }
         catch (Exception)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperUnhandledExceptionEncountered, $"Exception occurred in {nameof(ValidateAndSecureStream)} (for named pipe server) ");
            throw;
         }
      }

      /// <summary>
      /// Verifying the connection between the client and a server and return a secure stream. All acl and tamper verification checks are applied.
      /// </summary>
      /// <param name="originalClientStream">The named pipe client stream to be validated and secured.</param>
      /// <param name="cancellationToken">standard cancellation source</param>
      /// <returns>ConnectionInfo containing the verified named pipe stream</returns>
      /// <exception cref="InvalidProgramException">Thrown on verification failure</exception>
      /// <exception cref="OperationCanceledException">Thrown if a cancellation request is received.</exception>
      /// <exception cref="Exception">Thrown if there is an exception dealing with the passed in stream.</exception>
      public ConnectionInfo ValidateAndSecureStream(NamedPipeClientStream originalClientStream, CancellationToken cancellationToken)
      {
         // A null stream fails here, before the try block, so it is not logged as a validation
         // error.
         Requires.NotNull(originalClientStream, nameof(originalClientStream));

         try
         {
            cancellationToken.ThrowIfCancellationRequested();

            var transportContext = new PipeTransportContext();

            var fullDuplexPipeStream = new FullDuplexPipeStream();

            // The client checks the server's binary before authenticating, mirroring the server
            // side. A pipe name squatted by an unsigned process is rejected here.
            if (VerifyServer(originalClientStream, cancellationToken, ref transportContext))
            {
               // This returns null when the pipe has disconnected or the negotiated protection is
               // weaker than configured, and that fails the validation like a refused server.
               var authenticatedStream = CreateSecureClient(originalClientStream, cancellationToken, ref transportContext)
                  ?? throw new InvalidProgramException($"Unable to secure the stream to the server process!");

               transportContext.ProcessId = ProcessHelper.GetPipeServerProcessID_PipeClient(originalClientStream, cancellationToken, TraceSource).ToString();

               fullDuplexPipeStream.FullDuplexStream = authenticatedStream;
               fullDuplexPipeStream.IsDuplex = true;

               return new ConnectionInfo(fullDuplexPipeStream,transportContext);
            }
            else
            {
               // Only a false result from VerifyServer gets here; exceptions from the checks pass
               // through unchanged. The catch below logs this case and rethrows it.
               throw new InvalidProgramException($"Unable to validate the server process!");
            }
         }
         catch (InvalidProgramException e)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperErrorValidatingServer, $"InvalidProgramException occurred in {nameof(ValidateAndSecureStream)} (for named pipe client) {e}");
            throw;
         }
         catch (OperationCanceledException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"OperationCanceledException occurred in {nameof(ValidateAndSecureStream)} (for named pipe client) ");
            throw;
         }
         catch (Exception)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperUnhandledExceptionEncountered, $"Exception occurred in {nameof(ValidateAndSecureStream)} (for named pipe client) ");
            throw;
         }
      }

      /// <summary>
      /// This method takes in a NamedPipeClientStream and attempts to validate the binary connected with the NamedPipeServerStream.
      /// </summary>
      /// <param name="originalClientStream">NamedPipeClientStream to get the win32 Process ID from with P/Invoke wrapper GetNamedPipeServerProcessId</param>
      /// <param name="cancellationToken">Passed in cancellation token</param>
      /// <returns>Status of success or failure</returns>
      /// <exception cref="OperationCanceledException">Thrown if a cancellation request is received.</exception>
      private protected bool VerifyServer(NamedPipeClientStream originalClientStream, CancellationToken cancellationToken, ref PipeTransportContext pipeTransportContext)
      {
         Requires.NotNull(originalClientStream, nameof(originalClientStream));

         try
         {
            cancellationToken.ThrowIfCancellationRequested();

            // The id comes from the pipe handle itself, not from anything the peer sends, so the
            // peer cannot choose which process is checked.
            int pipeServerProcId = ProcessHelper.GetPipeServerProcessID_PipeClient(originalClientStream, cancellationToken, TraceSource);

            // A false result means the path lookup failed or the signature did not verify. Both
            // are logged and reported as a rejected process, not as an exception.
            if (ValidateProcess(pipeServerProcId, cancellationToken, ref pipeTransportContext))
            {
               TraceSource?.TraceEvent(TraceEventType.Information, (int)InformationalTraceEvent.PipeSecurityHelperSuccessfullyValidatedPipeServer, $"{nameof(VerifyServer)} - Successfully validated named pipe server with process id {pipeServerProcId}");
               return true;
            }
            else
            {
               TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.PipeSecurityHelperInvalidCertificateOnPipeServer, $"{nameof(VerifyServer)} - Named pipe server with process id {pipeServerProcId} is not a valid process!");
               return false;
            }
         }
         catch (OperationCanceledException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"{nameof(OperationCanceledException)} occurred in {nameof(VerifyServer)}");
            throw;
         }
         catch (Exception)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperUnhandledExceptionEncountered, $"Exception occurred in {nameof(VerifyServer)}");
            throw;
         }
      }

      /// <summary>
      /// This method takes in a NamedPipeServerStream and attempts to validate the binary connected with the NamedPipeClientStream.
      /// </summary>
      /// <param name="originalServerStream">NamedPipeServerStream to get the win32 Process ID from with P/Invoke wrapper GetNamedPipeClientProcessId</param>
      /// <param name="cancellationToken">Passed in cancellation token</param>
      /// <returns>Status of success or failure</returns>
      /// <exception cref="OperationCanceledException">Thrown if a cancellation request is received.</exception>
      private protected bool VerifyClient(NamedPipeServerStream originalServerStream, CancellationToken cancellationToken, ref PipeTransportContext pipeTransportContext)
      {
         Requires.NotNull(originalServerStream, nameof(originalServerStream));

         try
         {
            cancellationToken.ThrowIfCancellationRequested();
            
            // The id comes from the pipe handle itself, not from anything the peer sends, so the
            // peer cannot choose which process is checked.
            int pipeClientProcId = ProcessHelper.GetPipeClientProcessID_PipeServer(originalServerStream, cancellationToken, TraceSource);

            if (ValidateProcess(pipeClientProcId, cancellationToken, ref pipeTransportContext))
            {
               TraceSource?.TraceEvent(TraceEventType.Information, (int)InformationalTraceEvent.PipeSecurityHelperSuccessfullyValidatedPipeClient, $"{nameof(VerifyClient)} - Successfully validated named pipe client with process id {pipeClientProcId}");
               return true;
            }
            else
            {
               TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.PipeSecurityHelperInvalidCertificateOnPipeClient, $"{nameof(VerifyClient)} - Named pipe client with process id {pipeClientProcId} is not a valid process!");
               return false;
            }
         }
         catch (OperationCanceledException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"{nameof(OperationCanceledException)} occurred in {nameof(VerifyClient)}");
            throw;
         }
         catch (Exception)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperUnhandledExceptionEncountered, $"Exception occurred in {nameof(VerifyClient)}");
            throw;
         }
      }

      /// <summary>
      /// Creates a <see cref="NegotiateStream"/> as a server with <see cref="NetworkCredential"/> <see cref="CredentialCache.DefaultCredentials"/>, <see cref="ExtendedProtectionPolicy"/> null, and <see cref="TokenImpersonationLevel"/> <see cref="TokenImpersonationLevel.Identification"/>
      /// Applies any requested signing / encryption depending on named pipe transport security level.
      /// Then depending on transport security level returns a secured / signed / encrypted stream or null.
      /// </summary>
      /// <param name="originalServerStream">The named pipe stream coming from a client.</param>
      /// <returns>New secured named pipe stream</returns>
      /// <exception cref="OperationCanceledException">Thrown if a cancellation request is received.</exception>
      /// <exception cref="Exception">Thrown if there is an exception dealing with the passed in stream.</exception>
      Stream CreateSecureServer(NamedPipeServerStream originalServerStream, CancellationToken cancellationToken, ref PipeTransportContext pipeTransportContext)
      {
         Requires.NotNull(originalServerStream, nameof(originalServerStream));

         // A disconnected pipe returns null rather than throwing, and the caller refuses it.
         if (!originalServerStream.IsConnected)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.PipeSecurityHelperPassedInStreamNotConnected, $"{nameof(CreateSecureServer)} - originalServerStream has been disconnected");
            return null;
         }

         NegotiateStream authenticatedStream = null;

         try
         {
            cancellationToken.ThrowIfCancellationRequested();

            ProtectionLevel protectionLevel;

            // This first switch only maps the setting to a ProtectionLevel. None skips negotiation
            // and returns the raw pipe. Values outside the enum throw before any NegotiateStream
            // is created.
            switch (SecuritySettings.TransportSecurity)
            {
               case NamedPipeTransportSecurity.None:
                  return originalServerStream;
               case NamedPipeTransportSecurity.Authenticate:
                  protectionLevel = ProtectionLevel.None;
                  break;
               case NamedPipeTransportSecurity.Sign:
                  protectionLevel = ProtectionLevel.Sign;
                  break;
               case NamedPipeTransportSecurity.EncryptAndSign:
                  protectionLevel = ProtectionLevel.EncryptAndSign;
                  break;
               default:
                  throw new Exception($"{nameof(CreateSecureServer)} - {nameof(NamedPipeTransportSecurity)} was not set!");
            }

            //Authenticate the identity of the server and sign any messages sent/received to ensure identity and integrity of the stream
            authenticatedStream = new NegotiateStream(originalServerStream, false);

            //Synchronously authenticate the server and sign any requested messages sent/received to ensure authentication
            authenticatedStream.AuthenticateAsServer(CredentialCache.DefaultNetworkCredentials, null, protectionLevel, TokenImpersonationLevel.Identification);

            // The handshake does not guarantee the requested level, so each level is checked again
            // on the finished stream. A weaker result is disposed and returned as null.
            switch (SecuritySettings.TransportSecurity)
            {
               //Is the stream authenticated?
               case NamedPipeTransportSecurity.Authenticate:
                  if (authenticatedStream.IsAuthenticated)
                  {
                     // TLS_Enabled is only a flag for callers: false for authentication alone,
                     // true whenever signing was confirmed. No TLS is involved.
                     pipeTransportContext.TLS_Enabled = false;
                     return authenticatedStream;
                  }
                  else
                  {
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperAuthenticateFailure, $"{nameof(CreateSecureServer)} - Expected IsAuthenticated set to true but was false");
                     authenticatedStream?.Dispose();
                     return null;
                  }

               //Is the stream authenticated and signed?
               case NamedPipeTransportSecurity.Sign:
                  if (authenticatedStream.IsSigned)
                  {
                     pipeTransportContext.TLS_Enabled = true;
                     return authenticatedStream;
                  }
                  else
                  {
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignFailure, $"{nameof(CreateSecureServer)} - Expected IsSigned set to true but was false");
                     authenticatedStream?.Dispose();
                     return null;
                  }
               //Is the stream authenticated, signed and encrypted?
               case NamedPipeTransportSecurity.EncryptAndSign:
                  if (authenticatedStream.IsSigned && authenticatedStream.IsEncrypted)
                  {
                     pipeTransportContext.TLS_Enabled = true;
                     return authenticatedStream;
                  }
                  else
                  {
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignAndEncryptFailure, $"{nameof(CreateSecureServer)} - Expected both IsSigned and IsEncrypted to be true but received the following...");
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignAndEncryptFailure, $"{nameof(CreateSecureServer)} - IsSigned: " + $"{authenticatedStream.IsSigned}");
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignAndEncryptFailure, $"{nameof(CreateSecureServer)} - IsEncrypted: " + $"{authenticatedStream.IsEncrypted}");
                     authenticatedStream?.Dispose();
                     return null;
                  }
               // This case cannot be reached, because None returns and unknown values throw in the
               // first switch. It stays only so the switch covers every value.
               default:
                  TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperClientAuthUnknownTransportSecurity, $"{nameof(CreateSecureServer)} - failed to create an authenticated stream!");
                  return null;
            }
         }
         catch (OperationCanceledException)
         {
            // Every exception path disposes the partly built stream, which also closes the pipe,
            // before rethrowing.
            authenticatedStream?.Dispose();
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"{nameof(OperationCanceledException)} occurred in {nameof(CreateSecureServer)}");
            throw;
         }
         catch (IOException)
         {
            authenticatedStream?.Dispose();
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperIOExceptionEncountered, $"{nameof(IOException)} occurred in {nameof(CreateSecureServer)}");
            throw;
         }
         catch (Exception)
         {
            authenticatedStream?.Dispose();
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperUnhandledExceptionEncountered, $"{nameof(Exception)} occurred in {nameof(CreateSecureServer)}");
            throw;
         }
      }

      /// <summary>
      /// Creates a <see cref="NegotiateStream"/> as a client with <see cref="NetworkCredential"/> <see cref="CredentialCache.DefaultCredentials"/>, <see cref="ChannelBinding"/> null, string.empty as target name for SPN usage, and <see cref="TokenImpersonationLevel"/> <see cref="TokenImpersonationLevel.Identification"/>
      /// Applies any requested signing / encryption depending on named pipe transport security level.
      /// Then depending on transport security level returns a secured / signed / encrypted stream or null.
      /// </summary>
      /// <param name="originalClientStream">The named pipe stream we want to secure.</param>
      /// <returns>New secured named pipe stream</returns>
      /// <exception cref="OperationCanceledException">Thrown if a cancellation request is received.</exception>
      /// <exception cref="Exception">Thrown if there is an exception dealing with the passed in stream.</exception>
      Stream CreateSecureClient(NamedPipeClientStream originalClientStream, CancellationToken cancellationToken, ref PipeTransportContext pipeTransportContext)
      {
         Requires.NotNull(originalClientStream, nameof(originalClientStream));

         // A disconnected pipe returns null rather than throwing, and the caller refuses it.
         if (!originalClientStream.IsConnected)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.PipeSecurityHelperPassedInStreamNotConnected, $"{nameof(CreateSecureClient)} - originalClientStream has been disconnected");
            return null;
         }

         NegotiateStream authenticatedStream = null;

         try
         {
            cancellationToken.ThrowIfCancellationRequested();

            ProtectionLevel protectionLevel;

            // This first switch only maps the setting to a ProtectionLevel. None skips negotiation
            // and returns the raw pipe. Values outside the enum throw before any NegotiateStream
            // is created.
            switch (SecuritySettings.TransportSecurity)
            {
               case NamedPipeTransportSecurity.None:
                  return originalClientStream;
               case NamedPipeTransportSecurity.Authenticate:
                  protectionLevel = ProtectionLevel.None;
                  break;
               case NamedPipeTransportSecurity.Sign:
                  protectionLevel = ProtectionLevel.Sign;
                  break;
               case NamedPipeTransportSecurity.EncryptAndSign:
                  protectionLevel = ProtectionLevel.EncryptAndSign;
                  break;
               default:
                  throw new Exception($"{nameof(CreateSecureClient)} - {nameof(NamedPipeTransportSecurity)} was not set!");
            }

            //Authenticate the identity of the client and sign any messages sent/received to ensure identity and integrity of the stream
            authenticatedStream = new NegotiateStream(originalClientStream, false);

            //Synchronously authenticate the client and sign any requested messages sent/received to ensure authentication
            authenticatedStream.AuthenticateAsClient(CredentialCache.DefaultNetworkCredentials, null, string.Empty, protectionLevel, TokenImpersonationLevel.Identification);

            // The handshake does not guarantee the requested level, so each level is checked again
            // on the finished stream. A weaker result is disposed and returned as null.
            switch (SecuritySettings.TransportSecurity)
            {
               //Is the stream authenticated?
               case NamedPipeTransportSecurity.Authenticate:
                  if (authenticatedStream.IsAuthenticated)
                  {
                     pipeTransportContext.TLS_Enabled = false;
                     return authenticatedStream;
                  }
                  else
                  {
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperAuthenticateFailure, $"{nameof(CreateSecureClient)} - Expected IsAuthenticated set to true but was false");
                     authenticatedStream?.Dispose();
                     return null;
                  }

               //Is the stream authenticated and signed?
               case NamedPipeTransportSecurity.Sign:
                  if (authenticatedStream.IsSigned)
                  {
                     pipeTransportContext.TLS_Enabled = true;
                     return authenticatedStream;
                  }
                  else
                  {
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignFailure, $"{nameof(CreateSecureClient)} - Expected IsSigned set to true but was false");
                     authenticatedStream?.Dispose();
                     return null;
                  }
               //Is the stream authenticated, signed and encrypted?
               case NamedPipeTransportSecurity.EncryptAndSign:
                  if (authenticatedStream.IsSigned && authenticatedStream.IsEncrypted)
                  {
                     pipeTransportContext.TLS_Enabled = true;
                     return authenticatedStream;
                  }
                  else
                  {
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignAndEncryptFailure, $"{nameof(CreateSecureClient)} - Expected both IsSigned and IsEncrypted to be true but received the following...");
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignAndEncryptFailure, $"{nameof(CreateSecureClient)} - IsSigned: " + $"{authenticatedStream.IsSigned}");
                     TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperSignAndEncryptFailure, $"{nameof(CreateSecureClient)} - IsEncrypted: " + $"{authenticatedStream.IsEncrypted}");
                     authenticatedStream?.Dispose();
                     return null;
                  }
               // This case cannot be reached, because None returns and unknown values throw in the
               // first switch. It stays only so the switch covers every value.
               default:
                  TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperClientAuthUnknownTransportSecurity, $"{nameof(CreateSecureClient)} - failed to create an authenticated stream!");
                  return null;
            }
         }
         catch (OperationCanceledException)
         {
            authenticatedStream?.Dispose();
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"{nameof(OperationCanceledException)} occurred in {nameof(CreateSecureClient)}");
            throw;
         }
         catch (IOException)
         {
            authenticatedStream?.Dispose();
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperIOExceptionEncountered, $"{nameof(IOException)} occurred in {nameof(CreateSecureClient)}");
            throw;
         }
         catch (Exception)
         {
            authenticatedStream?.Dispose();
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperUnhandledExceptionEncountered, $"{nameof(Exception)} occurred in {nameof(CreateSecureClient)}");
            throw;
         }
      }

      /// <summary>
      /// Uses the FileSigningValidator to validate the process based on the <see cref="IPipeSecuritySettings"/> and any added after-market security provider.
      /// Returns successful thumbprint comparison
      /// </summary>
      /// <param name="processId">passed in process Id</param>
      /// <param name="cancellationToken">cancellation token</param>
      /// <param name="pipeTransportContext">Event data's from PipeTransportContext, increases code readability over using extension methods</param>
      public virtual bool ValidateProcess(int processId, CancellationToken cancellationToken, ref PipeTransportContext pipeTransportContext)
      {
         // Returns true only when the executable path resolves and the verifier returns 0. It is
         // virtual so tests can override it.
         try
         {
            cancellationToken.ThrowIfCancellationRequested();

            string processPath = ProcessHelper.GetProcessPathName(processId, ProcessWrapperFactory, cancellationToken, TraceSource);

            if (processPath is not null)
            {
               // The executable stays locked while it is verified, so it cannot be swapped between
               // the signature check and its use.
               using (var fileLock = new FileLock(processPath, true, null))
               {
                  // Only a result of 0 counts as success. Any other code falls through to the
                  // unauthorized trace below.
                  if (SecuritySettings.ProcessVerifier.Verify(fileLock, true) is 0)
                  {
                     // The path is recorded only on success, so a rejected process never leaves a
                     // path in the context.
                     pipeTransportContext.ExecutablePath = processPath;

                     return true;
                  }
               }

               TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.UnauthorizedProcess, $"{nameof(ValidateProcess)} - process " + $"{processPath}" + $" is not authorized");
               return false;
            }
            else
            {
               // processPath is always null in this branch, so the logged message has no path in
               // it.
               TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.UnauthorizedProcess, $"{nameof(ValidateProcess)} - process " + $"{processPath}" + $" is not authorized");
               return false;
            }
         }
         catch (OperationCanceledException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperOperationCanceledExceptionEncountered, $"{nameof(OperationCanceledException)} occurred in {nameof(ValidateProcess)}");
            throw;
         }
         catch (ArgumentException)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)InformationalTraceEvent.PipeSecurityHelperValidateProcInvalidProcessId, $"{nameof(ArgumentException)} occurred in {nameof(ValidateProcess)} - Process id {processId}");
            throw;
         }
         catch (Exception)
         {
            TraceSource?.TraceEvent(TraceEventType.Error, (int)PipeTransportTraceEvent.PipeSecurityHelperValidateProcessError, $"{nameof(Exception)} occurred while validating process");
            throw;
         }
      }
   }
}
