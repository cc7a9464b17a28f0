using System;
using System.IO;
using System.Collections.Generic;
using System.Text.Json;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Holds one cached language per process; the cache is keyed by language and file name.
    /// </summary>
    public static class JsonResourseManagerHelper
    {
        private static string currentSALanguage = string.Empty;
        private static string defaultSALanguage = "en-US";
        private static string currentSAFilename = string.Empty;
        private static IDictionary<string, object> currentSALanguageData = new Dictionary<string, object>();

        public static IJsonResourceManager GetJsonResourseManager(string saLanguage, string filename)
        {
            // Reuse the cache only when the language matches case-insensitively, the file name
            // matches and data was loaded.
            if (!string.IsNullOrEmpty(saLanguage) && currentSALanguage.ToLowerInvariant() == saLanguage.ToLowerInvariant() && currentSAFilename == filename && currentSALanguageData != null && currentSALanguageData.Count > 0)
            {
                // Each call wraps the same cached dictionary instance.
                return new JsonResourceManager(currentSALanguageData);
            }

            currentSALanguage = string.IsNullOrEmpty(saLanguage) ? defaultSALanguage : saLanguage;

            // A language folder without this file falls back to en-US, and the stored language
            // becomes en-US, so a later "fr-FR" request misses the cache and reads the file again.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", currentSALanguage, filename)))
            {
                currentSALanguage = defaultSALanguage;
            }

            using (StreamReader r = new(File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", currentSALanguage, filename))))
            {
                // Values deserialize as JsonElement; a missing en-US file or invalid JSON throws
                // to the caller.
                currentSALanguageData = JsonSerializer.Deserialize<IDictionary<string, object>>(r.ReadToEnd());
                currentSAFilename = filename;
            }

            return new JsonResourceManager(currentSALanguageData);
        }
    }
}
