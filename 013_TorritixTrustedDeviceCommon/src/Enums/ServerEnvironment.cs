namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// Server environment values
    /// </summary>
    public enum ServerEnvironment
    {
        /// <summary>
        /// Invalid server environment
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// Production
        /// </summary>
        Production = 0,

        /// <summary>
        /// Dev / Ivy
        /// </summary>
        Dev,

        /// <summary>
        /// Test / Preprod
        /// </summary>
        Test,

        /// <summary>
        /// Staging
        /// </summary>
        Staging
    }
}
