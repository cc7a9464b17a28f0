/*
 * Lets a HardwareScanRequest be passed as serializable IArguments.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Container for sent arguments
    /// </summary>
    [Serializable]
    public class HardwareScanArgs : HardwareScanRequest, IArguments
    {
        public HardwareScanArgs() { }
        /// <summary>
        /// The base constructor copies RequestDetails and SearchFromDateTime from baseObj.
        /// </summary>
        public HardwareScanArgs(HardwareScanRequest baseObj) : base(baseObj) { }
    }
}
