using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.Common.DataObjects;

/// <summary>
/// Request to verify the firmware hashes against the server's wrapping key.
/// </summary>
[DataContract]
public class MEValidationRequest
{
    /// <summary>
    /// Gets or sets the client nonce.
    /// </summary>
    /// <value>The client nonce.</value>
    [DataMember(Name = "clientNonce")]
    [JsonProperty("clientNonce", NullValueHandling = NullValueHandling.Ignore)]
    public string ClientNonce { get; set; }

    /// <summary>
    /// Gets or sets the wrapping key id.
    /// </summary>
    /// <value>The id for the wrapping AES key used elsewhere in this Data Object.</value>
    [DataMember(Name = "wrappingKeyId")]
    [JsonProperty("wrappingKeyId", NullValueHandling = NullValueHandling.Ignore)]
    public string WrappingKeyId { get; set; }

    /// <summary>
    /// Gets or sets the firmware Id for the firmware being hashed for the verification process.
    /// </summary>
    /// <value>The firmware to be hashed.</value>
    [DataMember(Name = "firmwareId")]
    [JsonProperty("firmwareId", NullValueHandling = NullValueHandling.Ignore)]
    public string FirmwareId { get; set; }

    /// <summary>
    /// Gets or sets the hash verification information.
    /// </summary>
    /// <value>The hash information.</value>
    [DataMember(Name = "hashInfo")]
    [JsonProperty("hashInfo", NullValueHandling = NullValueHandling.Ignore)]
    public MEValidationHashInfo HashInfo { get; set; }

    /// <summary>
    /// Strings start empty rather than null, so NullValueHandling.Ignore does not drop them and the
    /// fields are always written.
    /// </summary>
    public MEValidationRequest()
    {
        ClientNonce = string.Empty;
        WrappingKeyId = string.Empty;
        FirmwareId = string.Empty;
        HashInfo = new MEValidationHashInfo();
    }
}
