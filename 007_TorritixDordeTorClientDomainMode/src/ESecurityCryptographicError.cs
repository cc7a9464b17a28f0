namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Errors of the signature checks.
    /// </summary>
    public enum ESecurityCryptographicError
    {
        /// <summary>
        /// The process is not signed by an allowed publisher, or could not be checked. Cast to
        /// <see cref="EReturnCode"/> it is ERROR, the result the pipe server drops a client on.
        /// </summary>
        TorritixSignError = (int)EReturnCode.ERROR
    }
}
