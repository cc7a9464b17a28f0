using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.Common.Constants
{
    /// <summary>
    /// Data contract name and member values are part of the wire format, so renaming or renumbering
    /// breaks peers.
    /// </summary>
    [DataContract(Name = "ApiStyleCodes")]
    public enum ApiStyleCodes
    {
        [EnumMember]
        UseServiceAndApiHostNames = 1, // default (service and api are different hosts)
        [EnumMember]
        FlatApi = 2,                   // service and api are the same host
    }
}
