/*
 * Serializable hardware-scan request, with a copy constructor that HardwareScanArgs reuses.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class HardwareScanRequest
    {
        public HardwareScanRequest()
        {
        }

        /// <summary>
        /// Copies both properties from baseObj, so baseObj must not be null.
        /// </summary>
        public HardwareScanRequest(HardwareScanRequest baseObj)
        {
            this.RequestDetails = baseObj.RequestDetails;
            SearchFromDateTime = baseObj.SearchFromDateTime;
        }

        public RequestDetails RequestDetails { get; set; }
        /// <summary>
        /// Kept as a string, and no date format is checked here.
        /// </summary>
        public string SearchFromDateTime { get; set; }
    }
}
