using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Each member carries matching JsonPropertyName and DataMember names. Both attributes must
    /// change together, or the two serializers stop agreeing on the wire name.
    /// </summary>
    [DataContract]
    public class SiteConfigurationResponse
    {
        /// <summary>
        /// Gets or sets the site configuration.
        /// </summary>
        /// <value>The site configuration.</value>
        [JsonPropertyName("siteConfiguration")]
        [DataMember(Name = "siteConfiguration", Order = 1)]
        public SiteConfigurationInfo Configuration { get; set; }

        /// <summary>
        /// Gets or sets the Checksum.
        /// </summary>
        /// <value>The Checksum.</value>
        [JsonPropertyName("checkSum")]
        [DataMember(Name = "checkSum", Order = 2)]
        public string Checksum { get; set; }
    }

    /// <summary>
    /// Active and OSVersion share Order 1. DataContractSerializer breaks such ties alphabetically
    /// by member name, so "active" is written before "os". Order has no effect on System.Text.Json
    /// output.
    /// </summary>
    [DataContract]
    public class SiteConfigurationInfo
    {
        /// <summary>
        /// Gets or sets the sa status.
        /// </summary>
        /// <value>The sa status.</value>

        [DataMember(Name = "active", Order = 1)]
        [JsonPropertyName("active")]
        public bool? Active { get; set; }

        /// <summary>
        /// Gets or sets the OS ID.
        /// </summary>
        /// <value>The OS ID.</value>
        [DataMember(Name = "os", Order = 1)]
        [JsonPropertyName("os")]
        public string OSVersion { get; set; }

        /// <summary>
        /// Gets or sets the CompanyName.
        /// </summary>
        /// <value>The CompanyName.</value>
        [DataMember(Name = "companyName", Order = 2)]
        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }


        /// <summary>
        /// Gets or sets the PrimaryContact info.
        /// </summary>
        /// <value>The PrimaryContact info.</value>
        [JsonPropertyName("primaryContact")]
        [DataMember(Name = "primaryContact", Order = 3)]
        public ContactInfo PrimaryContact { get; set; }

        /// <summary>
        /// Gets or sets the secondary contact info.
        /// </summary>
        /// <value>The secondary contact info.</value>

        [JsonPropertyName("secondaryContact")]
        [DataMember(Name = "secondaryContact", Order = 4)]
        public ContactInfo SecondaryContact { get; set; }

        /// <summary>
        /// Gets or sets the shipping address info.
        /// </summary>
        /// <value>The shipping address info.</value>
        [JsonPropertyName("shippingAddress")]
        [DataMember(Name = "shippingAddress", Order = 5)]
        public AddressInfo ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets the preferences info.
        /// </summary>
        /// <value>The preferences info.</value>
        [JsonPropertyName("preferences")]
        [DataMember(Name = "preferences", Order = 6)]
        public PreferencesInfo Preferences { get; set; }

        /// <summary>
        /// Gets or sets the scan schedules info.
        /// </summary>
        /// <value>The scan schedules info.</value>
        [JsonPropertyName("scanSchedules")]
        [DataMember(Name = "scanSchedules", Order = 7)]
        public ScanScheduleInfo ScanSchedules { get; set; }

        /// <summary>
        /// Gets or sets the Software Optimization.
        /// </summary>
        /// <value>The Software Optimization.</value>
        [JsonPropertyName("softwareOptimization")]
        [DataMember(Name = "softwareOptimization", Order = 8)]
        public SoftwareOptimizationInfo SoftwareOptimization { get; set; }

        /// <summary>
        /// Gets or sets the UserInteraction.
        /// </summary>
        /// <value>The UserInteraction.</value>
        [JsonPropertyName("userInteraction")]
        [DataMember(Name = "userInteraction", Order = 9)]
        public UserInteractionInfo UserInteraction { get; set; }

        /// <summary>
        /// Gets or sets the PCMonitoring info.
        /// </summary>
        /// <value>The PCMonitoring info.</value>
        [JsonPropertyName("pcMonitoring")]
        [DataMember(Name = "pcMonitoring", Order = 10)]
        public PCMonitoringInfo PCMonitoring { get; set; }

        /// <summary>
        /// Gets or sets the system image source.
        /// </summary>
        /// <value>The system image source.</value>
        [JsonPropertyName("systemImageSrc")]
        [DataMember(Name = "systemImageSrc", Order = 11)]
        public string SystemImageSrc { get; set; }

        /// <summary>
        /// Gets or sets the TenantId.
        /// </summary>
        /// <value>The TenantId.</value>
        [JsonPropertyName("tenantID")]
        [DataMember(Name = "tenantID", Order = 12)]
        public string TenantId { get; set; }

        /// <summary>
        /// Gets or sets the DCRM Enabled.
        /// </summary>
        /// <value>The DCRM Enabled.</value>
        [JsonPropertyName("dcrmEnabled")]
        [DataMember(Name = "dcrmEnabled", Order = 13)]
        public bool DCRMEnabled { get; set; }

        /// <summary>
        /// Gets or sets the RemoteActions info.
        /// </summary>
        /// <value>The RemoteActions info.</value>
        [JsonPropertyName("remoteActions")]
        [DataMember(Name = "remoteActions", Order = 14)]
        public RemoteActionsInfo RemoteActions { get; set; }

        /// <summary>
        /// The wire name "ddac" differs from the property name. Renaming the property is harmless,
        /// but changing the attribute names breaks existing payloads.
        /// </summary>
        [DataMember(Name = "ddac", Order = 15)]
        [JsonPropertyName("ddac")]
        public DataSanitizationInfo DataSanitizationInfo { get; set; }

    }


    /// <summary>
    /// Every field is a free-form string, and the shown code does not validate it. A missing field
    /// deserializes to null.
    /// </summary>
    [DataContract]
    public class ContactInfo
    {
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        [JsonPropertyName("firstName")]
        [DataMember(Name = "firstName", Order = 1)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        [JsonPropertyName("lastName")]
        [DataMember(Name = "lastName", Order = 2)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the e-mail address.
        /// </summary>
        /// <value>The e-mail address.</value>

        [JsonPropertyName("emailAddress")]
        [DataMember(Name = "emailAddress", Order = 3)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the alternate e-mail address.
        /// </summary>
        /// <value>The alternate e-mail address.</value>
        [JsonPropertyName("alternateEmailAddress")]
        [DataMember(Name = "alternateEmailAddress", Order = 4)]
        public string AlternateEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        [JsonPropertyName("phoneNumber")]
        [DataMember(Name = "phoneNumber", Order = 5)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the alternate phone number.
        /// </summary>
        /// <value>The alternate phone number.</value>
        [JsonPropertyName("alternatePhoneNumber")]
        [DataMember(Name = "alternatePhoneNumber", Order = 6)]
        public string AlternatePhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the preferred contact method.
        /// </summary>
        /// <value>The preferred contact method.</value>
        [JsonPropertyName("preferredContactMethod")]
        [DataMember(Name = "preferredContactMethod", Order = 7)]
        public string PreferredContactMethod { get; set; }
    }

    /// <summary>
    /// Cnpj and Ie are plain strings. Nothing here checks their format or requires them for any
    /// country.
    /// </summary>
    [DataContract]
    public class AddressInfo
    {

        /// <summary>
        /// Gets or sets the address line 1.
        /// </summary>
        /// <value>The address line 1.</value>
        [JsonPropertyName("addressLine1")]
        [DataMember(Name = "addressLine1", Order = 1)]
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Gets or sets the address line 2.
        /// </summary>
        /// <value>The address line 2.</value>
        [JsonPropertyName("addressLine2")]
        [DataMember(Name = "addressLine2", Order = 2)]
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Gets or sets the address line 3.
        /// </summary>
        /// <value>The address line 3.</value>
        [JsonPropertyName("addressLine3")]
        [DataMember(Name = "addressLine3", Order = 3)]
        public string AddressLine3 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>

        [JsonPropertyName("city")]
        [DataMember(Name = "city", Order = 4)]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        [JsonPropertyName("state")]
        [DataMember(Name = "state", Order = 5)]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the ZIP.
        /// </summary>
        /// <value>The ZIP.</value>
        [JsonPropertyName("zip")]
        [DataMember(Name = "zip", Order = 6)]
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        [JsonPropertyName("country")]
        [DataMember(Name = "country", Order = 7)]
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the cnpj.
        /// </summary>
        /// <value>The cnpj.</value>
        [JsonPropertyName("cnpj")]
        [DataMember(Name = "cnpj", Order = 8)]
        public string Cnpj { get; set; }

        /// <summary>
        /// Gets or sets the ie.
        /// </summary>
        /// <value>The ie.</value>
        [JsonPropertyName("ie")]
        [DataMember(Name = "ie", Order = 9)]
        public string Ie { get; set; }
    }

    /// <summary>
    /// KeepDordeTorUpdated and IncludeSoftwareInformationInCollectedData are strings rather
    /// than bools, so their values pass through unchanged. CanApplySmartDriverModel is a nullable
    /// bool, so null means the value was absent, which is distinct from false. PiiSettings travels
    /// as "identificationInformationSettings".
    /// </summary>
    [DataContract]
    public class PreferencesInfo
    {   /// <summary>
        /// Gets or sets the Keep DordeTor Updated value.
        /// </summary>
        /// <value>The Keep DordeTor Updated value.</value>
        [JsonPropertyName("keepDordeTorUpdated")]
        [DataMember(Name = "keepDordeTorUpdated", Order = 1)]
        public string KeepDordeTorUpdated { get; set; }

        /// <summary>
        /// Gets or sets the Software Information status.
        /// </summary>
        /// <value>The Software Information status.</value>
        [JsonPropertyName("includeSoftwareInformationInCollectedData")]
        [DataMember(Name = "includeSoftwareInformationInCollectedData", Order = 2)]
        public string IncludeSoftwareInformationInCollectedData { get; set; }

        /// <summary>
        /// Gets or sets the Identification Information Settings.
        /// </summary>
        /// <value>The Identification Information Settings.</value>
        [JsonPropertyName("identificationInformationSettings")]
        [DataMember(Name = "identificationInformationSettings", Order = 3)]
        public string PiiSettings { get; set; }

        /// <summary>
        /// Gets or sets the canApplySmartDriverModel value.
        /// </summary>
        /// <value>The canApplySmartDriverModel value.</value>
        [JsonPropertyName("canApplySmartDriverModel")]
        [DataMember(Name = "canApplySmartDriverModel", Order = 4)]
        public bool? CanApplySmartDriverModel { get; set; }

    }
}
