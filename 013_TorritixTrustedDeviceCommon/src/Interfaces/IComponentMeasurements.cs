using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Constants;
using Newtonsoft.Json;
using Torritix.TrustedDevice.Common.Controller;
using System.ServiceProcess;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Interface that supports serializable security score event data for server consumption
    /// </summary>
    public interface IComponentMeasurements
    {
        /// <summary>
        /// Each component reports only a grade; the numeric score sits on the assessment.
        /// </summary>
        SecurityScoreConstants.Grade Grade { get; set; }
    }
}
