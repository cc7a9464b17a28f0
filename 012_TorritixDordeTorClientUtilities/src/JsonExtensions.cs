using Torritix.DordeTor.Client.Logger;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Class to serialize and deserialize JSON.
    /// </summary>
    public static class JsonExtensions
    {
        /// <summary>
        /// Object to get log instance.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(JsonExtensions));

        /// <summary>
        /// Method to Serialize the given object.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="value">Object to be serialized.</param>
        /// <param name="jsonSerializer">Pre configured json Serializer.</param>
        /// <returns>Serialized string.</returns>
        public static string ToSerializedJson<T>(this T value, JsonSerializerOptions jsonSerializer = null) where T : class
        {
            // A null value returns an empty string instead of "null", the same result as a failed
            // serialization, so callers cannot tell the two apart.
            if (value == null)
            {
                Logger.Warning("Value cannot be NULL.");
                return string.Empty;
            }

            try
            {
                // With null options, the System.Text.Json defaults are used, not
                // GetDefaultSerializerOptions.
                return JsonSerializer.Serialize(value, jsonSerializer);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while serializing object to JSON: " + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Method to deserialize json object as expected type.
        /// </summary>
        /// <typeparam name="T">Type of deserialized object</typeparam>
        /// <param name="content">content to be deserialized.</param>
        /// <param name="result">Deserialized object.</param>
        /// <param name="jsonSerializer">Pre configured json Serializer.</param>
        /// <returns>true: if deserielization is success, false: otherwise.</returns>
        public static bool TryDeserializeJson<T>(this string content, out T result, JsonSerializerOptions jsonSerializer = null)
        {
            result = default;
            try
            {
                // Null or empty content returns false with result left as default, without calling
                // the deserializer.
                if (string.IsNullOrEmpty(content))
                {
                    Logger.Warning("Content cannot be NULL or empty.");
                    return false;
                }

                // JSON text "null" deserializes to a default result yet still returns true, so a
                // true return does not guarantee a non-null result.
                result = JsonSerializer.Deserialize<T>(content, jsonSerializer);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while deserializing JSON to object: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Method to get default serializer option.
        /// </summary>
        /// <returns>Pre configured <see cref="JsonSerializerOptions"/> object.</returns>
        public static JsonSerializerOptions GetDefaultSerializerOptions()
        {
#pragma warning disable IL2026
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.Converters.Add(new StringConverter());
            options.Converters.Add(new BooleanConverter());
            options.Encoder = JavaScriptEncoder.Create(UnicodeRanges.BasicLatin, UnicodeRanges.Cyrillic);

            return options;
#pragma warning restore IL2026
        }
    }
}
