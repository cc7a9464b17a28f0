using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Lets a bool property accept the strings "true" and "false" (any case) as well as JSON
    /// booleans; anything else throws JsonException. Writing emits a JSON boolean.
    /// </summary>
    public class BooleanConverter : JsonConverter<bool>
    {
        public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.True || reader.TokenType == JsonTokenType.False)
                return reader.GetBoolean();
            if (reader.TokenType == JsonTokenType.String && bool.TryParse(reader.GetString(), out bool value))
                return value;
            throw new JsonException();
        }

        public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options)
        {
            writer.WriteBooleanValue(value);
        }
    }
}
