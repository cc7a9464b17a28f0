using System.Security;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// BIOS password held as a SecureString, together with the result code from retrieving it.
    /// </summary>
    public class BiosPasswordDetails
    {
        /// <summary>
        /// This property will be used to store BIOS password.
        /// </summary>
        public SecureString BiosPassword { get; set; }

        /// <summary>
        /// This property will be used to store error code.
        /// </summary>
        public EOnPremManagerReturnCode ErrorCode { get; set; }
    }
}
