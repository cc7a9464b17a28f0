using System;
using System.Globalization;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// Represents the verified payload that was signed by Torritix's backend so that it can be used to prove that 
    /// the device made a request for a valid BIOS image by Torritix.
    /// </summary>
    [DataContract]
    public class BiosPayload
    {
        /// <summary>
        /// Gets or sets the value contained in the payload denoting the verification result of the payload. 
        /// Valid verification result value is 1 (verified).
        /// </summary>
        [DataMember(Name = "verificationResult")]
        [JsonProperty("verificationResult", NullValueHandling = NullValueHandling.Ignore)]
        public int VerificationResult { get; set; }

        /// <summary>
        /// Gets or sets the dateTime string contained in the payload signed by Torritix's backend.
        /// </summary>
        [DataMember(Name = "timeStamp")]
        [JsonProperty("timeStamp", NullValueHandling = NullValueHandling.Ignore)]
        public string TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets Client's dateTime of the request build.
        /// </summary>
        [DataMember(Name = "clientTimeStamp")]
        [JsonProperty("clientTimeStamp", NullValueHandling = NullValueHandling.Ignore)]
        public string ClientTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the nonce value contained in the payload signed by Torritix's backend. The nonce
        /// was provided by the requesting client in the request.
        /// </summary>
        [DataMember(Name = "nonce")]
        [JsonProperty("nonce", NullValueHandling = NullValueHandling.Ignore)]
        public string Nonce { get; set; }

        /// <summary>
        /// Gets or sets the serviceTag of machine contained in the payload signed by Torritix's backend.
        /// </summary>
        [DataMember(Name = "serviceTag")]
        [JsonProperty("serviceTag", NullValueHandling = NullValueHandling.Ignore)]
        public string ServiceTag { get; set; }

        /// <summary>
        /// Gets or sets the signingId of the machine contained in the payload signed by Torritix's backend.
        /// </summary>
        [DataMember(Name = "signingId")]
        [JsonProperty("signingId", NullValueHandling = NullValueHandling.Ignore)]
        public string SigningId { get; set; }

        /// <summary>
        /// Gets a value indicating whether time stamp is valid.
        /// </summary>
        [JsonIgnore]
        public bool IsTimeStampValid
        {
            get
            {
                // Only presence is checked, not format: null, empty or whitespace fails, and any
                // other text passes.
                return !string.IsNullOrWhiteSpace(TimeStamp);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the client's time stamp is valid.
        /// </summary>
        [JsonIgnore]
        public bool IsClientTimeStampValid
        {
            get
            {
                // Same presence-only rule as IsTimeStampValid, applied to the client's time stamp.
                return !string.IsNullOrWhiteSpace(ClientTimeStamp);
            }
        }

        /// <summary>
        /// Gets a value indicating whether all payload components are considered valid.
        /// </summary>
        [JsonIgnore]
        public bool IsValid
        {
            get
            {
                // Only the two time stamps count; VerificationResult, Nonce, ServiceTag and
                // SigningId do not affect this value.
                return (IsTimeStampValid
                        && IsClientTimeStampValid);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BiosPayload" /> class.
        /// </summary>
        public BiosPayload()
        {
            // Strings start empty, not null, so they are still written to JSON despite
            // NullValueHandling.Ignore, and fields missing from incoming JSON stay empty. IsValid
            // stays false until both time stamps are set.
            VerificationResult = 0;
            ClientTimeStamp = string.Empty;
            TimeStamp = string.Empty;
            Nonce = string.Empty;
            ServiceTag = string.Empty;
            SigningId = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BiosPayload" /> class.
        /// </summary>
        /// <param name="biosVerify">Value specifying whether the BIOS image was verified.</param>
        /// <param name="clientTimeStamp">Client's dateTime contained in request.</param>
        /// <param name="timeStamp">DateTime contained in the payload signed by Torritix's backend.</param>
        /// <param name="nonce">Nonce value provided by the requesting client and included in the payload signed by Torritix's backend.</param>
        /// <param name="serviceTag">Service tag of machine contained in the payload signed by Torritix's backend.</param>
        /// <param name="signingId">Signing id of the machine contained in the payload signed by Torritix's backend.</param>
        public BiosPayload(bool biosVerify, DateTime clientTimeStamp, DateTime timeStamp, string nonce, string serviceTag, string signingId)
        {
            // 1 means verified and 0 means anything else, matching the only valid value named on
            // the property.
            VerificationResult = (biosVerify == true) ? 1 : 0;
            // "O" gives round-trip ISO 8601 text with seven fractional digits, ending in Z for
            // UTC, an offset for Local and nothing for Unspecified kind.
            ClientTimeStamp = clientTimeStamp.ToString("O", CultureInfo.InvariantCulture);
            TimeStamp = timeStamp.ToString("O", CultureInfo.InvariantCulture);
            // Unlike the empty defaults of the other constructor, these may be null, and a null
            // one is then left out of the JSON.
            Nonce = nonce;
            ServiceTag = serviceTag;
            SigningId = signingId;
        }
    }
}
