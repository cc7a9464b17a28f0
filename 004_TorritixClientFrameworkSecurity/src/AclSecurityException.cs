/*
 * Defines a serializable exception that carries another exception, optionally with a message.
 */
namespace Torritix.Client.Framework.Security
{
    using System;

    [Serializable]
    public class AclSecurityException : Exception
    {
        public AclSecurityException()
        {
        }

        /// <summary>
        /// Wraps the caught exception under a fixed default message.
        /// </summary>
        public AclSecurityException(Exception innerException) : this("Acl Security Setting Exception", innerException)
        {
        }

        public AclSecurityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
