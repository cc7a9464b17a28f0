using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Pairs a language value with its culture and display text.
    /// </summary>
    [Serializable]
    public class LanguageDetails
    {
        /// <summary>
        /// Gets or sets language value
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets culture of the language 
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets language display text
        /// </summary>
        public string DisplayText { get; set; }
    }
}
