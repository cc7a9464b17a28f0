using System.Security.Principal;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// This class contains local accounts and groups primarily used to restrict access to files and directories
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public static class LocalAccounts
    {
        /// <summary>
        /// Contains methods to retrieve security identifiers (SIDs) for user groups
        /// </summary>
        public static class Groups
        {
            /// <summary>
            /// The builtin administrators group SID
            /// </summary>
            private static readonly SecurityIdentifier builtinAdminsSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

            /// <summary>
            /// The builtin users group SID
            /// </summary>
            private static readonly SecurityIdentifier builtinUsersSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            /// <summary>
            /// The security identifier (SID) of the builtin administrators group
            /// </summary>
            public static readonly SecurityIdentifier BuiltinAdminsSid = builtinAdminsSid;

            /// <summary>
            /// The security identifier (SID) of the builtin users group
            /// </summary>
            public static readonly SecurityIdentifier BuiltinUsersSid = builtinUsersSid;
        }

        /// <summary>
        /// Contains methods to retrieve security identifiers (SIDs) for users
        /// </summary>
        public static class Users
        {
            /// <summary>
            /// The local system SID
            /// </summary>
            private static readonly SecurityIdentifier localSystemSid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);

            /// <summary>
            /// The security identifier (SID) of the local system account
            /// </summary>
            public static readonly SecurityIdentifier LocalSystemSid = localSystemSid;
        }

        /// <summary>
        /// Gets the security identifier for a given account
        /// </summary>
        /// <param name="account">the account</param>
        /// <returns>the security identifier (SID) for the account</returns>
        public static IdentityReference GetLocalAccountSid(string account)
        {
            // Translation throws IdentityNotMappedException when the account name cannot be
            // resolved.
            NTAccount ntAccount = new NTAccount(account);
            SecurityIdentifier sid = (SecurityIdentifier) ntAccount.Translate(typeof(SecurityIdentifier));
            return sid;
        }
    }
}
