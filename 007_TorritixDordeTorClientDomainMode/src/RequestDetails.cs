using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Correlates a request with its replies through RequestId.
    /// </summary>
    [Serializable]
    public class RequestDetails
    {
        /// <summary>
        /// Gets or set the Request id
        /// </summary>
        public string RequestId { get; set; }

        /// <summary>
        /// Gets or sets the scan source Tell me /Home page launch
        /// </summary>
        public EScanSource ScanSource { get; set; }

        /// <summary>
        /// Gets or sets the launch context of the request. quick scan/ proactive detection/ deep learning
        /// </summary>
        public ELaunchContext LaunchContext { get; set; }
    }
}
