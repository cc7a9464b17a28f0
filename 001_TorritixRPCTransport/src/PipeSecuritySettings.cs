using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.RPC.Transport.Interfaces;
using Torritix.RPC.Transport.Security;
using Microsoft;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Torritix.RPC.Transport
{
   /// <summary>
   /// Object to define configuration / validation security settings around named pipes.
   /// </summary>
   public class PipeSecuritySettings : Interfaces.IPipeSecuritySettings
   {
      /// <summary>
      /// Uses the fwk FilesSigningVerifier to validate a process which has connected to the named pipe client. (fwk certValidator)
      /// </summary>
      public IFileSigningVerifier ProcessVerifier { get; private set; }

      /// <summary>
      /// Access list to add to the named pipe server.
      /// </summary>
      public PipeSecurity PipeSecurity { get; private set; }

      /// <summary>
      /// Transport Security settings for the named pipe to define how the message will flow across the named pipe.
      /// </summary>
      public NamedPipeTransportSecurity TransportSecurity { get; private set; }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="processVerifier">ThumbprintCertificateValidator to verify that the process connecting to the named pipe has a valid certificate.</param>
      /// <param name="pipeSecurity">Security ACL to add to the pipe</param>
      /// <param name="transportSecurity">Transport security level for this named pipe connection. Can E&amp;S or sign or none.</param>
      /// <exception cref="System.ArgumentNullException">Thrown if null is passed in for any parameter</exception>
      /// <exception cref="System.ArgumentException">Thrown if default is passed in for the NamedPipeTransportSecurity security type</exception>
      public PipeSecuritySettings(IFileSigningVerifier processVerifier, PipeSecurity pipeSecurity, NamedPipeTransportSecurity transportSecurity)
      {
         Requires.NotNull(processVerifier, nameof(processVerifier));
         Requires.NotNull(pipeSecurity, nameof(pipeSecurity));
         // Defined rejects casts of undefined numbers to the enum. CreateSecure* relies on this to
         // reach its default branch only in theory.
         Requires.Defined(transportSecurity, nameof(transportSecurity));

         ProcessVerifier = processVerifier;
         PipeSecurity = pipeSecurity;
         TransportSecurity = transportSecurity;
      }

      /// <summary>
      /// Helper static method to populate named pipe provider verifier. Use this to populate settings for the server.
      /// </summary>
      /// <param name="thumbprints">Hash of expected authorized provider certs.</param>
      /// <returns> ICertificateProviderVerifier populated with basic thumbprint validation.</returns>
      public static IFileSigningVerifier CreateProcessVerifier_BasicThumbprintValidation(ThumbprintHashes thumbprints)
      {
         Requires.NotNull(thumbprints, nameof(thumbprints));

         // The file must carry a signature. Its leaf certificate is checked against the given
         // thumbprints, and with RequireAllCerts set to false a match against any one of them is
         // enough.
         var authenticodeVerifier = new PeAuthenticodeVerifier(
          VerifierOption.PromptForAuth | VerifierOption.RequireSignature,
          false)
         {
            Constraints = new LeafCertConstraints(thumbprints) { RequireAllCerts = false },
         };

         return authenticodeVerifier;
      }

      /// <summary>
      /// Helper static method to populate named pipe provider verifier that ignores being signed.
      /// </summary>
      /// <returns> ICertificateProviderVerifier populated with basic thumbprint validation.</returns>
      public static IFileSigningVerifier CreateProcessVerifier_CertIgnore()
      {
         // No thumbprint is required and CheckTamper relaxes every certificate-chain check of
         // the verifier, but not a missing signature: the file must carry a signature that still
         // matches it, so an unsigned file fails. WinVerifyTrust's own chain policy, which these
         // options do not reach, still applies.
         return new PeAuthenticodeVerifier(
          VerifierOption.CheckTamper, false);
      }

      /// <summary>
      /// Helper function to populate a IdentityReference to be whitelisted by the named pipe during named pipe instantiation.
      /// Full control to nt authority\system, builtin\administrators.
      /// Deny full control to anonymous / network users.
      /// </summary>
      /// <returns>PipeSecurity</returns>
      public static PipeSecurity CreateElevatedPipeSecurity()
      {
         var pipeSecurity = new PipeSecurity();

         //Protect the access rules from inheritance so only the rules below apply
         pipeSecurity.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);

         var accessRule = new PipeAccessRule(LocalAccounts.Users.LocalSystemSid, PipeAccessRights.FullControl, AccessControlType.Allow);

         pipeSecurity.AddAccessRule(accessRule);

         accessRule = new PipeAccessRule(LocalAccounts.Groups.BuiltinAdminsSid, PipeAccessRights.FullControl, AccessControlType.Allow);

         pipeSecurity.AddAccessRule(accessRule);

         // Deny lower privilege accounts
         accessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.NetworkSid, null), PipeAccessRights.FullControl, AccessControlType.Deny);

         pipeSecurity.AddAccessRule(accessRule);

         accessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AnonymousSid, null), PipeAccessRights.FullControl, AccessControlType.Deny);

         pipeSecurity.AddAccessRule(accessRule);

         return pipeSecurity;
      }

      /// <summary>
      /// Helper function, same as CreateElevatedPipeSecurity but also adds the current WindowsIdentity to the named pipe ACL list.
      /// Full control to the current process user, nt authority\system, builtin\administrators.
      /// Deny full control to anonymous / network users.
      /// </summary>
      /// <returns>PipeSecurity</returns>
      public static PipeSecurity CreateUnelevatedPipeSecurity()
      {
         var pipeSecurity = CreateElevatedPipeSecurity();

         //Must add the exact values of owner and currentprincipal, WindowsIdentity.GetCurrentOwner / GetCurrent failed with ERROR_NONE_MAPPED?!?
         var accessRule = new PipeAccessRule(WindowsIdentity.GetCurrent().Name, PipeAccessRights.FullControl, AccessControlType.Allow);

         pipeSecurity.AddAccessRule(accessRule);

         return pipeSecurity;
      }
   }
}
