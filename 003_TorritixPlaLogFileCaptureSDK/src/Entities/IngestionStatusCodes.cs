namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Defines a list of available status codes for the LogFile ingestion service
    /// </summary>
    public enum IngestionStatusCodes
    {
        // service http level

        /// <summary>
        /// 400 HTTP BadRequest, an error occured
        /// </summary>
        BadRequest = 400,

        /// <summary>
        /// 401 HTTP Unauthorized, error occured
        /// </summary>
        Unauthorized = 401,

        /// <summary>
        /// QuotaMaximumFileSizeExceeded, maximum upload file size exceeded, code "2201" 
        /// </summary>
        QuotaMaximumFileSizeExceeded = 2201,

        // service application level

        /// <summary>
        /// ApplicationKeyIsNull, required field, code "2300"
        /// </summary>
        ApplicationKeyIsNull = 2300,

        /// <summary>
        /// ApplicationKeyIsInvalid, code "2301"
        /// </summary>
        ApplicationKeyIsInvalid = 2301,

        /// <summary>
        /// ChecksumIsNull, required field, code "2302"
        /// </summary>
        ChecksumIsNull = 2302,

        /// <summary>
        /// ChecksumValidaionFailed, the uploaded file content could not be validate against checksum, code "2303"
        /// </summary>
        ChecksumValidaionFailed = 2303,

        /// <summary>
        /// FileContentIsNull, an attempt was made to upload an empty file, code "2304"
        /// </summary>
        FileContentIsNull = 2304,

        /// <summary>
        /// FileTypeIsNull, required field, file type field cannot be empty or null, code "2305"
        /// </summary>
        FileTypeIsNull = 2305,

        /// <summary>
        /// FileTypeNotRecognized, the uploaded file type are not supported to be uploaded to the service, code "2306"
        /// </summary>
        FileTypeNotRecognized = 2306,

        /// <summary>
        /// SerialNumberIsNull, required field, code "2307"
        /// </summary>
        SerialNumberIsNull = 2307,

        /// <summary>
        /// TimeSentIsNull, required field, code "2308")
        /// </summary>
        TimeSentIsNull = 2308,

        /// <summary>
        /// TimeSentBadFormat, code "2309")
        /// </summary>
        TimeSentBadFormat = 2309,

        /// <summary>
        /// RequestIsNull, code "2310"
        /// </summary>
        RequestIsNull = 2310,

    }
}
