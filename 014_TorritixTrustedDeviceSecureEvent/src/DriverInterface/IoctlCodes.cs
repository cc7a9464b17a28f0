namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Secure Log IO Control codes.
    /// </summary>
    /// <remarks>IOCTL codes specific to Secure Log driver are assigned function values in the range from 0x800 through 0xFFF.
    /// </remarks>
    public static class IoctlCodes
    {        
        /// <summary>
        /// To retrieve the log file data
        /// </summary>
        public const uint GetLogFileData = 0x80796320;

        /// <summary>
        /// Request for key exchange
        /// </summary>
        public const uint KeyExchange = 0x8079A193;

        /// <summary>
        /// Set metadata encryption key
        /// </summary>
        public const uint SetMetadataKey = 0x8079A197;

        /// <summary>
        /// Set the log file data   
        /// </summary>
        public const uint SetLogFileData = 0x8079A1A3;

        /// <summary>
        /// Write an event to the log
        /// </summary>
        public const uint WriteEventEntry = 0x8079A1A7;

        /// <summary>
        /// Get log metadata
        /// </summary>
        public const uint GetLogMetadata = 0x8079619B;        
        
        /// <summary>
        /// Get log metadata extended
        /// </summary>
        public const uint GetLogMetadataEx = 0x807961AB;

        /// <summary>
        /// Set log metadata
        /// </summary>
        public const uint SetLogMetadata = 0x8079A19F;
       
        /// <summary>
        /// Set log metadata extended
        /// </summary>
        public const uint SetLogMetadataEx = 0x8079A1AF;

        /// <summary>
        /// Update a specified log file with a new name.
        /// </summary>
        public const uint UpdateLogMetadata = 0x8079A1B3;

        /// <summary>
        /// Evaluate the log file retention period.
        /// </summary>
        public const uint EvaluateLogFileRetention = 0x8079A1B7;
    }
}
