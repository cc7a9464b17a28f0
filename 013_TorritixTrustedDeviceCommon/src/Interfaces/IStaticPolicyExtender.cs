using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Returned policy is still encrypted and its signature not validated; callers must handle
    /// both.
    /// </summary>
    public interface IStaticPolicyExtender
    {
        /// <summary>
        /// Get extended policy from the .config file. 
        /// Extended policy is returned as an encrypted json string
        /// NOTE: it is up to the caller to decrypt.
        /// </summary>
        /// <param name="T">The type of policy being extended.</param>
        /// <returns>Encrypted, json formatted string which is not signature validated.</returns>
        string GetExtendedPolicy(Type T);
    }
}
