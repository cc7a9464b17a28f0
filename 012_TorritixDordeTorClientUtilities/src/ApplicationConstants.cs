using System.Collections.Generic;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class ApplicationConstants
    {
        /// <summary>
        /// The regions each UI language is shown for; the first entry of a language is its default.
        /// The agent's UI language is English (LanguageProvider).
        /// </summary>
        public static readonly IReadOnlyList<LanguageDetails> DefaultCultureLookup = new List<LanguageDetails>
        {
            new LanguageDetails { Language = "en", Culture = "US" },
            new LanguageDetails { Language = "en", Culture = "GB" },
            new LanguageDetails { Language = "en", Culture = "AU" },
            new LanguageDetails { Language = "en", Culture = "CA" },
            new LanguageDetails { Language = "en", Culture = "IN" },
        };
    }
}
