/*
 * Lets a SetSettingRequest be passed as serializable IArguments.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Container for sent arguments
    /// </summary>
    [Serializable]
    public class SetSettingArgs : SetSettingRequest, IArguments
    {
        public SetSettingArgs() { }
        /// <summary>
        /// Builds the arguments from an existing SetSettingRequest through its base constructor.
        /// </summary>
        public SetSettingArgs(SetSettingRequest baseObj) : base(baseObj) { }
    }
}
