namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Define the TPM status interface
    /// </summary>
    public interface ITpmStatusData : IFilterableData
    {
        /// <summary>
        /// Gets/Set whether the platform TPM is present
        /// </summary>
        bool Present { get; set; }

        /// <summary>
        /// Gets/Set whether the platform TPM is enabled
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets/Set whether platform TPM is owned and take ownership if necessary
        /// </summary>
        bool Owned { get; set; }
    }
}
