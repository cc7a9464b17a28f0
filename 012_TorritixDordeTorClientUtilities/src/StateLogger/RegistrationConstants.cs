/*
 * Catalogue of registration outcome codes: each public static property holds one code and
 * description, typed as the small RegistrationStatus class at the end of this file. Nothing here
 * maps a code back to its entry, so callers read the properties by name. The properties have
 * public setters, so assigning one replaces it for every reader in the process.
 */
namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    /// <summary>
    /// Codes are not fixed width: RG000 to RG009 use three digits and later ones use four. Ordinal
    /// sorting therefore puts "RG0010" before "RG002", because the fifth character '1' precedes
    /// '2'. A prefix test for "RG001" also matches RG0010 through RG0018, so compare whole codes.
    /// </summary>
    public static class RegistrationConstants
    {
        /// <summary>
        /// Success message for integration
        /// </summary>
        public static RegistrationStatus SuccessCode { get; set; } = new RegistrationStatus
        {
            Code = "RG000",
            Description = "Registration Success"
        };
        /// <summary>
        /// Invalid Deployment Key.
        /// </summary>
        public static RegistrationStatus InvalidDeploymentKey { get; set; } = new RegistrationStatus
        {
            Code = "RG001",
            Description = "Registration not attempted due to Invalid Deployment Key"
        };
        /// <summary>
        /// Code for Invalid Domain registration.
        /// </summary>
        public static RegistrationStatus InvalidDomain { get; set; } = new RegistrationStatus
        {
            Code = "RG002",
            Description = "Registration not attempted due to Invalid Domain registration"
        };
        /// <summary>
        ///  Code for Network connection not exists.
        /// </summary>
        public static RegistrationStatus NetworkConnectionNotExists { get; set; } = new RegistrationStatus
        {
            Code = "RG003",
            Description = "Registration not attempted due to Network connection not available"
        };
        /// <summary>
        /// Privacy setting is not available.
        /// </summary>
        public static RegistrationStatus PrivacySettingNotExists { get; set; } = new RegistrationStatus
        {
            Code = "RG004",
            Description = "Registration not attempted due to Privacy setting is not available"
        };
        /// <summary>
        /// Invalid ServiceTag
        /// </summary>
        public static RegistrationStatus InvalidServiceTag { get; set; } = new RegistrationStatus
        {
            Code = "RG005",
            Description = "Registration not attempted due to Invalid Service Tag."
        };
        /// <summary>
        /// The descriptions for RG001 to RG008 say registration was not attempted, while those for
        /// RG009 to RG0014 say it failed. This wording separates outcomes where no call was made
        /// from ones where the attempt went wrong.
        /// </summary>
        public static RegistrationStatus ProxyConnectionIssue { get; set; } = new RegistrationStatus
        {
            Code = "RG006",
            Description = "Registration not attempted due to Proxy or network connection issue."
        };
        /// <summary>
        /// Jwt call failure
        /// </summary>
        public static RegistrationStatus JwtCallFailure { get; set; } = new RegistrationStatus
        {
            Code = "RG007",
            Description = "Registration not attempted due to Jwt call failure."
        };
        /// <summary>
        ///Site configuration call failure
        /// </summary>
        public static RegistrationStatus SiteConfigurationFailure { get; set; } = new RegistrationStatus
        {
            Code = "RG008",
            Description = "Registration not attempted due to Site configuration Failure."
        };
        /// <summary>
        /// Response not received from server
        /// </summary>
        public static RegistrationStatus NoResponseFromServer { get; set; } = new RegistrationStatus
        {
            Code = "RG009",
            Description = "Registration failed due to no response received from server"
        };
        /// <summary>
        /// Symmetrickey is not available
        /// </summary>
        public static RegistrationStatus SymmetricKeyIsMissing { get; set; } = new RegistrationStatus
        {
            Code = "RG0010",
            Description = "Registration failed due to Symmetric Key is missing"
        };
        /// <summary>
        /// Legacy Tenant Id (Customer ID) does not exists 
        /// </summary>
        public static RegistrationStatus LegacyTenantIDNotExists { get; set; } = new RegistrationStatus
        {
            Code = "RG0011",
            Description = "Registration failed due to Legacy Tenant ID is not available    "
        };
        /// <summary>
        /// Symmetric key decryption issue
        /// </summary>
        public static RegistrationStatus SymmetricKeyDecryptFailed { get; set; } = new RegistrationStatus
        {
            Code = "RG0012",
            Description = "Registration failed due to symmetric key decryption issue."
        };
        /// <summary>
        /// Timestamp not exists for JWT
        /// </summary>
        public static RegistrationStatus ServerTimeNotExists { get; set; } = new RegistrationStatus
        {
            Code = "RG0013",
            Description = "Registration failed due to Server Time Stamp is not available."
        };
        /// <summary>
        /// Symmetrickey is invalid for encryption
        /// </summary>
        public static RegistrationStatus InvalidSymmetricKey { get; set; } = new RegistrationStatus
        {
            Code = "RG0014",
            Description = "Registration failed due to Invalid Symmetric key."
        };
        /// <summary>
        /// RG0015 to RG0018 describe individual API and response problems and use neither the "not
        /// attempted" nor the "failed" wording of the earlier codes.
        /// </summary>
        public static RegistrationStatus CertificateApiFailure { get; set; } = new RegistrationStatus
        {
            Code = "RG0015",
            Description = "Public certificate API failure"
        };
        public static RegistrationStatus RegistrationAPIFailure { get; set; } = new RegistrationStatus
        {
            Code = "RG0016",
            Description = "Registration API call failure"
        };

        public static RegistrationStatus RefreshTokenNotExist { get; set; } = new RegistrationStatus
        {
            Code ="RG0017",
            Description = "Refresh Token not exists in MST"
        };
        public static RegistrationStatus MissingConnectionString{ get; set; } = new RegistrationStatus
        {
            Code ="RG0018",
            Description = "No Connection string received in response."
        };
        /// <summary>
        /// Unknown error occured
        /// </summary>
        public static RegistrationStatus UnKownSystemError
        {
            // RG0100 is the only code not starting with RG00, so under ordinal comparison it sorts
            // after every other code in this class.
            get; set;
        } = new RegistrationStatus
        {
            Code = "RG0100",
            Description = "Unknown System Error"
        };
    }

    /// <summary>
    /// Plain holder with no validation and no equality override, so two instances with the same
    /// Code are unequal under == and Equals. Compare the Code strings instead.
    /// </summary>
    public class RegistrationStatus
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
