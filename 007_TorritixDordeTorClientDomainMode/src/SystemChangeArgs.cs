/*
 * Lets a SystemChangeRequest be passed as serializable IArguments.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Container for sent arguments
    /// </summary>
    [Serializable]
    public class SystemChangeArgs : SystemChangeRequest, IArguments
    {
        public SystemChangeArgs() { }
        /// <summary>
        /// Builds the arguments from an existing SystemChangeRequest through its base constructor.
        /// </summary>
        public SystemChangeArgs(SystemChangeRequest baseObj) : base(baseObj) { }
    }
}
