using Torritix.Client.Framework.Core.Common;

namespace Torritix.TrustedDevice.Common.Props
{
    /// <summary>
    /// Static readonly fields are evaluated once when the class is first used. The resource lookup
    /// for AgentDisplayName therefore runs only once, and later resource changes are not seen.
    /// AgentRegisteryProductName is a fixed literal, unlike the other values.
    /// </summary>
    public static class CoreValuesProperties
    {
        /// <summary>
        /// Display name for the agent product.
        /// </summary>
        public static readonly string AgentDisplayName = Resources.Instance()["SRT_AgentDisplayName"];

        /// <summary>
        /// The company name used to store the product related registry key in the windows registry.
        /// Do NOT use marks such as: \ / : * ? " |.
        /// This is used for the local user only registrations.
        /// </summary>
        public static readonly string AgentRegisteryCompanyName = CoreValues.Products.AgentRegisteryCompanyName;

        /// <summary>
        /// The product name used to store the product related registry key in the windows registry.
        /// Do NOT use marks such as: \ / : * ? " |.
        /// This is used for the local user only registrations.
        /// </summary>
        public static readonly string AgentRegisteryProductName = "Trusted Device Agent";

        /// <summary>
        /// The add/remove name directory and name of all torritix software.
        /// </summary>
        public static readonly string SpStripAddRemoveDirectory = CoreValues.Products.SpStripAddRemoveDirectory;
    }
}
