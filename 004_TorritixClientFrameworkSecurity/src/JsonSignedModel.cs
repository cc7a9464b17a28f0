using System.Linq;
using System.Runtime.Serialization;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Represents a digitally signed JSON payload with cryptographic signatures.
/// </summary>
[DataContract]
internal class JsonSignedModel : ITrustedSerializableData
{
    /// <summary>
    /// Gets or sets the payload containing the signed data.
    /// </summary>
    [DataMember(Name = "payload")]
    public JsonSignedModelPayload Payload { get; set; }

    /// <summary>
    /// Gets or sets the array of signatures for the payload.
    /// Multiple signatures enable signature rotation scenarios where a payload is signed
    /// with multiple algorithms or certificates to support key rollover.
    /// </summary>
    [DataMember(Name = "signature")]
    public JsonSignedModelSignature[]? Signature { get; set; }

    /// <summary>
    /// Gets a value indicating whether the payload is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsPayloadValid => Payload?.IsValid == true;

    /// <summary>
    /// Gets a value indicating whether all signatures in the object are valid.
    /// </summary>
    [IgnoreDataMember]
    public bool IsSignatureValid
    {
        get
        {
            // A missing or empty signature array counts as invalid, so an unsigned payload never
            // passes IsValid.
            if (Signature == null || Signature.Length == 0)
            {
                return false;
            }

            // Every entry must pass, and a null entry fails the pattern match and makes the whole
            // result false. These checks only look for non-blank strings; nothing here checks a
            // signature against the payload.
            return Signature.All(signature => signature is { IsValid: true });
        }
    }

    /// <summary>
    /// Gets a value indicating whether this object is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsValid => IsPayloadValid && IsSignatureValid;
}

/// <summary>
/// Represents the payload portion of a JSON Web Signature.
/// Contains the actual data being signed.
/// </summary>
[DataContract]
internal class JsonSignedModelPayload
{
    /// <summary>
    /// Gets or sets the encoded value of the payload.
    /// </summary>
    [DataMember(Name = "value")]
    public string? Value { get; set; }

    /// <summary>
    /// Gets a value indicating whether the value is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsValueValid => !string.IsNullOrWhiteSpace(Value);

    /// <summary>
    /// Gets a value indicating whether this object is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsValid => IsValueValid;
}

/// <summary>
/// Represents a single signature in a JSON Web Signature structure.
/// Contains the signature value, algorithm, and optional certificate chain.
/// </summary>
[DataContract]
internal class JsonSignedModelSignature
{
    /// <summary>
    /// Gets or sets the encoded value of the signature.
    /// </summary>
    [DataMember(Name = "value")]
    public string? Value { get; set; }

    /// <summary>
    /// Gets or sets the signature algorithm used.
    /// This corresponds to the SigningAlgorithmType enumeration values.
    /// </summary>
    [DataMember(Name = "alg")]
    public string? Alg { get; set; }

    /// <summary>
    /// Gets or sets the X.509 certificate chain.
    /// Each certificate is a separate JSON string in the array.
    /// </summary>
    [DataMember(Name = "x509", IsRequired = false, EmitDefaultValue = false)]
    public string[]? X509 { get; set; }

    /// <summary>
    /// Gets a value indicating whether the signature value is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsValueValid => !string.IsNullOrWhiteSpace(Value);

    /// <summary>
    /// Gets a value indicating whether the algorithm is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsAlgValid => !string.IsNullOrWhiteSpace(Alg);

    /// <summary>
    /// Gets a value indicating whether the X.509 certificate array is valid according to JSON signing standards.
    /// X509 is optional, but if present, must contain non-empty certificate strings.
    /// </summary>
    [IgnoreDataMember]
    public bool IsX509Valid
    {
        // X509 is optional, but an array that is present must not hold blank entries, e.g. ["abc",
        // " "] is invalid.
        get
        {
            // X509 is optional - valid if null or empty
            if (X509 == null || X509.Length == 0)
            {
                // An absent array and an empty array are treated the same.
                return true;
            }

            // If present, all certificates must be non-empty
            return X509.All(cert => !string.IsNullOrWhiteSpace(cert));
        }
    }

    /// <summary>
    /// Gets a value indicating whether this object is valid according to JSON signing standards.
    /// </summary>
    [IgnoreDataMember]
    public bool IsValid => IsValueValid && IsAlgValid && IsX509Valid;
}
