namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Defines a list of available status codes for the service
    /// </summary>
    public enum ServiceStatusCodes
    {
        /// <summary>
        /// FailedApiKeyDoesNotExist, code "1011"
        /// </summary>
        FailedApiKeyDoesNotExist = 1011,

        /// <summary>
        /// FailedApiKeyInactive, code "1012"
        /// </summary>
        FailedApiKeyInactive = 1012
    }
    /// <summary>
    /// Defines a list of available status codes for the ServicePolicy
    /// </summary>
    public enum ServicePolicyStatusCodes
    {

        /// <summary>
        /// PreconditionException, code "1500"
        /// </summary>
        PreconditionException = 1500,

        /// <summary>
        /// BadRequest, code "2000"
        /// </summary>
        BadRequest = 2000,

        /// <summary>
        /// GeoIdIsMissing, status Missing  
        /// </summary>
        GeoIdIsMissing = 2100,

        /// <summary>
        /// GeoIdIsInvalid, status Failed
        /// </summary>
        GeoIdIsInvalid = 2101,

        /// <summary>
        /// GeoIdNotExits, status Failed
        /// </summary>
        GeoIdNotExists = 2102,

        /// <summary>
        /// GeoIdIsBlacklisted, status Failed
        /// </summary>
        GeoIdIsBlacklisted = 2103,

        /// <summary>
        /// QuotaExceeded, code "2200"
        /// </summary>
        QuotaExceeded = 2200,

        /// <summary>
        /// QuotaMaxFileSizeExceeded, code "2201"
        /// </summary>
        QuotaMaxFileSizeExceeded = 2201,

        /// <summary>
        /// QuotaMaxOriginalFileSizeExceeded, code "2202"
        /// </summary>
        QuotaMaxOriginalFileSizeExceeded = 2202
    }
}
