using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Reads information loaded from a JSON file
    /// </summary>
    public class JsonResourceManager : IJsonResourceManager
    {
        /// <summary>
        /// Shared with the helper's static cache, so this instance never owns or mutates the
        /// dictionary.
        /// </summary>
        private readonly IDictionary<string, object> _currentSALanguageData;

        public JsonResourceManager(IDictionary<string, object> currentSALanguageData)
        {
            _currentSALanguageData = currentSALanguageData;
        }
        
        /// <summary>
        /// Gets the localized value for the key
        /// </summary>
        /// <param name="key">key to get value</param>
        public string GetLocalValue(string key)
        {
            try
            {
                // A missing key leaves value null, so absent keys and null values both come back
                // as an empty string.
                _currentSALanguageData.TryGetValue(key, out object value);
                return value?.ToString() ?? string.Empty;
            }
            catch (Exception)
            {
                // Any failure, such as a null dictionary, yields an empty string rather than
                // throwing to UI code.
                return string.Empty;
            }
        }
    }
}
