using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using EnumVerificationResult = Torritix.TrustedDevice.Common.Enums.VerificationResult;

namespace Torritix.TrustedDevice.Common.DataObjects;

/// <summary>
/// Server reply that carries the wrapping key and the firmware list to verify. Only the key and the
/// list are serialized; the result and failure fields stay local.
/// </summary>
[DataContract]
public class MECryptoAndFirmwareInfo
{
    /// <summary>
    /// Gets or sets the wrapping id and nonce.
    /// </summary>
    /// <value>The wrapping key information.</value>
    [DataMember(Name = "wrappingKey")]
    [JsonProperty("wrappingKey", NullValueHandling = NullValueHandling.Ignore)]
    public MECryptoInfo CryptoInfo { get; set; }

    /// <summary>
    /// Gets or sets the list of firmware information.
    /// </summary>
    /// <value>The firmware information list.</value>
    [DataMember(Name = "firmware")]
    [JsonProperty("firmware", NullValueHandling = NullValueHandling.Ignore)]
    public List<MEFirmwareInfo> FirmwareInfoList { get; set; }

    /// <summary>
    /// Gets or sets the multiple information packaged result.
    /// </summary>
    /// <value>The result.</value>
    [JsonIgnore]
    public EnumVerificationResult ServerResult { get; set; }

    /// <summary>
    /// Gets or sets the web service failure response to a query for cryptographic and firmware information.
    /// </summary>
    /// <value>The web exception.</value>
    [JsonIgnore]
    public WebException WebException { get; set; }
}

/// <summary>
/// The service tag and BIOS image fields are never serialized. Only the key id and value go over
/// the wire.
/// </summary>
[DataContract]
public class MECryptoInfo
{
    [JsonIgnore]
    public string ServiceTag { get; set; }
    [JsonIgnore]
    public string BiosImageId { get; set; }
    [JsonIgnore]
    public string BiosImageVersion { get; set; }
    /// <summary>
    /// Gets or sets the wrapping key id.
    /// </summary>
    /// <value>The wrapping key id.</value>
    [DataMember(Name = "id")]
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public string WrappingKeyId { get; set; }

    /// <summary>
    /// Gets or sets the wrapping key.
    /// </summary>
    /// <value>The wrapping key.</value>
    [DataMember(Name = "value")]
    [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
    public string WrappingKeyValue { get; set; }
}


/// <summary>
/// One firmware entry, identified by id and version, with the regions to be hashed.
/// </summary>
[DataContract]
public class MEFirmwareInfo
{
    /// <summary>
    /// Gets or sets Id of this ME firmware.
    /// </summary>
    /// <value>The firmware id.</value>
    [DataMember(Name = "id")]
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public string FirmwareId { get; set; }

    /// <summary>
    /// Gets or sets the ME firmware version.
    /// </summary>
    /// <value>The firmware version.</value>
    [DataMember(Name = "firmwareVersion")]
    [JsonProperty("firmwareVersion", NullValueHandling = NullValueHandling.Ignore)]
    public string FirmwareVersion { get; set; }

    /// <summary>
    /// Gets or sets list of ME firmware regions.
    /// </summary>
    /// <value>The regions.</value>
    [DataMember(Name = "regions")]
    [JsonProperty("regions", NullValueHandling = NullValueHandling.Ignore)]
    public List<MERegionInfo> RegionInfoList { get; set; }
}


/// <summary>
/// One firmware region. The address and size travel as strings and are read through the uint
/// properties.
/// </summary>
[DataContract]
public class MERegionInfo
{
    /// <summary>
    /// Gets or sets the region name.
    /// </summary>
    /// <value>The name.</value>
    [DataMember(Name = "name")]
    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the name of the region.
    /// </summary>
    /// <value>The name of the region.</value>
    [DataMember(Name = "subname")]
    [JsonProperty("subname", NullValueHandling = NullValueHandling.Ignore)]
    public string SubName { get; set; }

    /// <summary>
    /// Gets or sets if this is a critical region.
    /// </summary>
    /// <value><c>true</c> if critical; otherwise, <c>false</c>.</value>
    [DataMember(Name = "critical")]
    [JsonProperty("critical", NullValueHandling = NullValueHandling.Ignore)]
    public bool Critical { get; set; }

    /// <summary>
    /// Gets or sets the start address of the region in the ME firmware.
    /// </summary>
    /// <value>The start address hexadecimal.</value>
    [DataMember(Name = "startAddress")]
    [JsonProperty("startAddress", NullValueHandling = NullValueHandling.Ignore)]
    public string StartAddressHex { get; set; }

    /// <summary>
    /// Reads 0 when the text is not a valid number.
    /// </summary>
    public uint StartAddress
    {
        get
        {
            return ExtractHexidecimalFromString(StartAddressHex);
        }

        set
        {
            StartAddressHex = BuildHexidecimalString(value);
        }
    }

    /// <summary>
    /// Gets or sets the size of the region in ME firmware.
    /// </summary>
    /// <value>The size hexadecimal.</value>
    [DataMember(Name = "size")]
    [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
    public string SizeHex { get; set; }

    /// <summary>
    /// Same parsing rules as StartAddress.
    /// </summary>
    public uint Size
    {
        get
        {
            return ExtractHexidecimalFromString(SizeHex);
        }
        set
        {
            SizeHex = BuildHexidecimalString(value);
        }
    }

    /// <summary>
    /// Gets or sets the hash type used to verify the region.
    /// </summary>
    /// <value>The type of the hash.</value>
    [DataMember(Name = "hashType")]
    [JsonProperty("hashType", NullValueHandling = NullValueHandling.Ignore)]
    public string HashType { get; set; }

    /// <summary>
    /// A "0x" or "0X" prefix means hex, for example "0x1A" gives 26. Text without it is read as
    /// decimal, so "1A" gives 0. Bad or overflowing text gives 0. Null input throws, because
    /// StartsWith is called on it.
    /// </summary>
    private static uint ExtractHexidecimalFromString(string value)
    {
        string temp = value;
        if (temp.StartsWith("0X", StringComparison.OrdinalIgnoreCase))
        {
            temp = value.Remove(0, 2);
            if (uint.TryParse(temp, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out uint hex))
            {
                return hex;
            }
        }
        else if (uint.TryParse(temp, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out uint decimalHex))
        {
            return decimalHex;
        }
        return 0;
    }

    /// <summary>
    /// Builds the hexidecimal string.
    /// </summary>
    /// <returns>The hexidecimal string.</returns>
    /// <param name="value">Source value.</param>
    private static string BuildHexidecimalString(uint value)
    {
        return "0x" + value.ToString("x");
    }
}
