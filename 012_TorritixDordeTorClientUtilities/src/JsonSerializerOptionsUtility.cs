/*
 * Exposes a fixed set of shared, preconfigured JsonSerializerOptions instances, so callers reuse
 * options instead of building new ones per call. Each getter returns the same static object every
 * time; once System.Text.Json has used an instance it becomes read-only, and setting a property on
 * it then throws InvalidOperationException.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class JsonSerializerOptionsUtility
    {
        private static readonly JsonSerializerOptions jsonOptions = new() { WriteIndented = true, Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };
        /// <summary>
        /// Used when reading: a JSON property "userName" binds to a UserName property.
        /// </summary>
        private static readonly JsonSerializerOptions jsonPropertyOptions = new() { PropertyNameCaseInsensitive = true };
        /// <summary>
        /// Null-valued properties are left out of the written JSON entirely.
        /// </summary>
        private static readonly JsonSerializerOptions jsonNullOptions = new()
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            WriteIndented = true
        };

        /// <summary>
        /// Enums are written as member names and read from names or integers.
        /// </summary>
        private static readonly JsonSerializerOptions jsonConverterOptions = new()
        {
            Converters = { new JsonStringEnumConverter() },
        };
        /// <summary>
        /// Reading accepts a comma after the last array element or object property.
        /// </summary>
        private static readonly JsonSerializerOptions jsonCommasOptions = new() { AllowTrailingCommas = true };
        /// <summary>
        /// Relaxed escaping leaves characters such as &lt;, &gt; and &amp; unescaped, so the output
        /// suits non-HTML contexts.
        /// </summary>
        private static readonly JsonSerializerOptions jsonEncoderOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static readonly JsonSerializerOptions jsonLoadedEncoderOptions = new()
        { 
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            WriteIndented = true
        };

        /// <summary>
        /// A null naming policy keeps enum names as declared, and true still accepts integer values
        /// when reading.
        /// </summary>
        private static readonly JsonSerializerOptions jsonOverLoadedConverterOptions = new()
        {
            Converters = { new JsonStringEnumConverter(null, true) },
        };
        private static readonly JsonSerializerOptions jsonWriteOptions = new() { WriteIndented = true };

        /// <summary>
        /// Compact single-line output, the same as the default setting.
        /// </summary>
        private static readonly JsonSerializerOptions jsonFalseWriteOptions = new() { WriteIndented = false };

        public static JsonSerializerOptions JsonSerializeLoadedEncoderOptions()
        {
            return jsonLoadedEncoderOptions;
        }

        public static JsonSerializerOptions JsonSerializeWriteOptions()
        {
            return jsonWriteOptions;
        }

        public static JsonSerializerOptions JsonSerializeFalseWriteOptions()
        {
            return jsonFalseWriteOptions;
        }

        public static JsonSerializerOptions JsonSerializeOverLoadedConverterOptions()
        {
            return jsonOverLoadedConverterOptions;
        }

        public static JsonSerializerOptions JsonSerializeEncoderOptions()
        {
            return jsonEncoderOptions;
        }

        public static JsonSerializerOptions JsonSerializeCommasOptions()
        {
            return jsonCommasOptions;
        }

        public static JsonSerializerOptions JsonSerializeConverterOptions()
        {
            return jsonConverterOptions;
        }

        public static JsonSerializerOptions JsonSerializeOptions()
        {
            return jsonOptions;
        }

        public static JsonSerializerOptions JsonPropertySerializeOptions()
        {
            return jsonPropertyOptions;
        }
        public static JsonSerializerOptions JsonPropertyNull()
        {
            return jsonNullOptions;
        }
    }
}
