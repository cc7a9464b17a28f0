using System;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    /// <summary>
    /// SDK constant values
    /// </summary>
    static class SDKConstants
    {
        /// <summary>
        /// The hb
        /// </summary>
        internal const string HB = "HB";
        /// <summary>
        /// The otp
        /// </summary>
        internal const string OTP = "OTP";
        /// <summary>
        /// The errftyp
        /// </summary>
        internal const string ERRFTYP = "ERRFTYP";
        /// <summary>
        /// The errslul
        /// </summary>
        internal const string ERRSLUL = "ERRSLUL";
        /// <summary>
        /// The errsmul
        /// </summary>
        internal const string ERRSMUL = "ERRSMUL";
        /// <summary>
        /// The errfbul
        /// </summary>
        internal const string ERRFBUL = "ERRFBUL";
        /// <summary>
        /// The FSZ
        /// </summary>
        internal const string FSZ = "FSZ";

        /// <summary>
        /// The application key
        /// </summary>
        
        internal const string AppKey = "AppKey";
        /// <summary>
        /// The application name
        /// </summary>        
        internal const string AppName = "AppName";
        /// <summary>
        /// The ftyp
        /// </summary>        
        internal const string FTyp = "FTyp";
        /// <summary>
        /// The utyp
        /// </summary>        
        internal const string UTyp = "UTyp";
        /// <summary>
        /// The rty
        /// </summary>        
        internal const string RTY = "RTY";
        /// <summary>
        /// The t o
        /// </summary>        
        internal const string TO = "TO";
        /// <summary>
        /// The sr
        /// </summary>        
        internal const string SR = "SR";
        /// <summary>
        /// The LNK
        /// </summary>        
        internal const string LNK = "LNK";
        /// <summary>
        /// The e MSG
        /// </summary>        
        internal const string EMsg = "EMsg";

        /// <summary>
        /// The refresh threshold  
        /// </summary>        
        internal const int ProfileRefreshThresholdInSeconds = 172800;
        
        /// <summary>
        /// The directory file type
        /// </summary>        
        internal const string DirectoryFileType = "DIR";

        /// <summary>
        /// The constants from here down are plain dictionary or log keys and carry no XML summary.
        /// Whatever reads them compares the string exactly, so any edit is a breaking change.
        /// </summary>
        internal const string CORRELATIONID_KEY = "CorrelationId";
        /// <summary>
        /// It holds the name of the file that is being reported.
        /// </summary>
        internal const string FILE_NAME_KEY = "FileName";
        internal const string FILE_TYPE_KEY = "FileType";
        /// <summary>
        /// The key name says the size is in kilobytes, so a byte count stored under it would be
        /// read as kilobytes.
        /// </summary>
        internal const string ORIGINAL_FILE_SIZE_KEY = "OriginalFileSizeKB";
        /// <summary>
        /// Like the original size key, its name says the value is in KB.
        /// </summary>
        internal const string COMPRESSED_FILE_SIZE_KEY = "CompressedFileSizeKB";
        /// <summary>
        /// It is paired with the CompressionType enum, whose values are None = 1 and GZIP = 2.
        /// </summary>
        internal const string COMPRESSION_TYPE_KEY = "CompressionType";
        /// <summary>
        /// It holds the time of the logged entry.
        /// </summary>
        internal const string TIMESTAMP_KEY = "TimeStamp";
        /// <summary>
        /// It carries exception details alongside MESSAGE_KEY.
        /// </summary>
        internal const string EXCEPTION_KEY = "Exception";
        /// <summary>
        /// It holds the free-text message of an entry.
        /// </summary>
        internal const string MESSAGE_KEY = "Message";

    }
}
