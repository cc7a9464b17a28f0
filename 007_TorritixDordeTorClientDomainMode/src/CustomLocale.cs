using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// A custom add-on's strings for one culture: each key of TakeOverInfo is replaced by its value
    /// in the add-on's take-over page.
    /// </summary>
    public class CustomLocale
    {
        public Dictionary<string, string> TakeOverInfo { get; set; }
    }
}
