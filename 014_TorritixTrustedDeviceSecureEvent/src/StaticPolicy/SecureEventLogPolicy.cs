using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.PolicyManager.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog.StaticPolicy
{
    /// <summary> 
    /// <para>Represents the static policy values for secure logging.</para> 
    /// </summary> 
    public class SecureEventLogPolicy : ISecureEventLogPolicy
    {
        /// <summary>
        /// Maximum file size in bytes.
        /// </summary>
        public int MaxFileSizeInBytes { get; set; } = int.MaxValue;

        /// <summary>
        /// Maximum file age in minutes.
        /// </summary>
        public int MaxAgeInMinutes { get; set; } = int.MaxValue;

        /// <summary>
        /// Stored by the second constructor; nothing else in this class reads it.
        /// </summary>
        private readonly ILogHelper? LogHelper;

        /// <summary>
        /// Constructor
        /// </summary>
        public SecureEventLogPolicy()
        {
            //An empty constructor is required for InterfaceObject Factory
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logHelper">Logger</param>
        public SecureEventLogPolicy(ILogHelper logHelper) : this()
        {
            // The parameterless constructor runs first, so the size and age limits keep their
            // int.MaxValue defaults unless set later.
            LogHelper = logHelper;
        }
    }
}
