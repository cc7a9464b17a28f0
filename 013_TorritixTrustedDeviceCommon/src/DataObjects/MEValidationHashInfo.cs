using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.Common.DataObjects;

/// <summary>
/// Hash payload for a validation request. The default values fill every field with zeroed buffers
/// of fixed length.
/// </summary>
[DataContract]
public class MEValidationHashInfo
{
    /// <summary>
    /// Gets or sets the symmetric key and nonce for the hashes and gcm tag.
    /// </summary>
    /// <value>The symmetric key information.</value>
    [DataMember(Name = "symmetricKeyInfo")]
    [JsonProperty("symmetricKeyInfo", NullValueHandling = NullValueHandling.Ignore)]
    public string SymmetricKeyAndNonce { get; set; }

    /// <summary>
    /// Gets or sets the size of the symmetric key.
    /// </summary>
    /// <value>The size of the symmetric key.</value>
    [DataMember(Name = "symmetricKeySize")]
    [JsonProperty("symmetricKeySize", NullValueHandling = NullValueHandling.Ignore)]
    public int SymmetricKeySize { get; set; }

    /// <summary>
    /// Gets or sets the size of the symmetric initialization vector. This is always 16 bytes at the time
    /// of writing, but could potentially include the nonce.
    /// </summary>
    /// <value>The size of the symmetric initialization vector.</value>
    [DataMember(Name = "symmetricIvSize")]
    [JsonProperty("symmetricIvSize", NullValueHandling = NullValueHandling.Ignore)]
    public int SymmetricIvSize { get; set; }

    /// <summary>
    /// Gets or sets the hashes.
    /// </summary>
    /// <value>The hashes.</value>
    [DataMember(Name = "hashes")]
    [JsonProperty("hashes", NullValueHandling = NullValueHandling.Ignore)]
    public string Hashes { get; set; }

    /// <summary>
    /// Gets or sets the gcm tag.
    /// </summary>
    /// <value>The gcm tag.</value>
    [DataMember(Name = "gcmTag")]
    [JsonProperty("gcmTag", NullValueHandling = NullValueHandling.Ignore)]
    public string GcmTag { get; set; }

    /// <summary>
    /// Lengths: key plus nonce 44 bytes, matching key size 32 plus IV size 12. Hashes 32 bytes, tag
    /// 16 bytes. Each is Base64-encoded.
    /// </summary>
    public MEValidationHashInfo()
    {
        SymmetricKeyAndNonce = Convert.ToBase64String(new byte[44]);
        SymmetricKeySize = 32;
        SymmetricIvSize = 12;
        Hashes = Convert.ToBase64String(new byte[32]);
        GcmTag = Convert.ToBase64String(new byte[16]);

    }
}
