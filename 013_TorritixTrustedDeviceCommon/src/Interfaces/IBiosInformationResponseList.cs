using Torritix.TrustedDevice.Common.DataObjects;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    // When we get the server response this is what we create. Server is responding
    // with a list of parameters and each parameter is a list of IBiosMeasurement
    // hash requests (regions).

    public interface IBiosInformationResponseList
    {
        /// <summary>
        /// Holds the Pem, additional authenticated data and one entry per parameter; IsValid
        /// aggregates the list and region checks.
        /// </summary>
        string Pem { set; get; }
        string AdditionalAuthData { get; set; }
        List<BiosInformationResponse> ParameterBiosInformation { get; set; }
        bool IsBiosHashRegionsValid { get; }
        bool IsResponseListValid { get; }
        bool IsValid { get; }
    }
}
