using System;
using System.Linq;

namespace Torritix.DordeTor.Client.DomainModel.Utility
{
    /// <summary>
    /// Line of business of a device, from its model name.
    /// </summary>
    public static class HandlerUtilities
    {
        /// <summary>
        /// The commercial model lines of EModels; every other model is a consumer one.
        /// </summary>
        private static readonly EModels[] CommercialModels = { EModels.Latitude, EModels.Optiplex, EModels.Vostro, EModels.Precision };

        public static ELob GetLOBDetails(string deviceModel)
        {
            return !string.IsNullOrEmpty(deviceModel)
                && CommercialModels.Any(model => deviceModel.Contains(model.ToString(), StringComparison.OrdinalIgnoreCase))
                ? ELob.Commercial : ELob.Consumer;
        }
    }
}
