using System.IO.Pipes;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Provides security for DordeTor pipe server.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CommunicationPipeSecurity : ICommunicationPipeSecurity
    {
        /// <summary>
        /// Gets the name pipe access rule.
        /// </summary>
        /// <returns><see cref="PipeSecurity"/></returns>
        public PipeSecurity GetPipeAccessRule()
        {
            // The descriptor holds only the allow rules added below. Each grants read/write and
            // nothing more.
            var pipeSecurity = new PipeSecurity();

            // Allow authenticated users read and write access to the pipe.
            var authUsersAccessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow);
            pipeSecurity.AddAccessRule(authUsersAccessRule);

            var builtinUsersAccessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow);
            pipeSecurity.AddAccessRule(builtinUsersAccessRule);

            // LocalSid is the group of users logged on locally.
            var accessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.LocalSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow);
            pipeSecurity.AddAccessRule(accessRule);

            return pipeSecurity;
        }
    }
}
