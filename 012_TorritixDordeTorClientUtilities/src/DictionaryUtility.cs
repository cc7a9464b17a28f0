/*
 * Reads typed values out of a string-keyed object dictionary, returning a default (empty string,
 * empty list, 0 or false) when the dictionary is null or lacks the key.
 */
namespace Torritix.DordeTor.Client.Utilities;

public static class DictionaryUtility
{
    public static string GetDictionaryKeyValue(Dictionary<string, object> keys, string key)
    {
        if (keys != null && keys.TryGetValue(key, out object? value))
        {
            return value.ToString();
        }

        return string.Empty;
    }

    public static List<string> GetListFromDictionary(Dictionary<string, object> keys, string key)
    {
        if (keys != null && keys.TryGetValue(key, out object? value))
        {
            // The stored value is cast, not converted, so it must already be a List<string>
            // object.
            return (List<string>)value;
        }

        return new List<string>();
    }

    public static long GetDictionaryKeyLongValue(Dictionary<string, object> keys, string key)
    {
        if (keys != null && keys.TryGetValue(key, out object? value))
        {
            // Text that fails to parse, such as "12a" or a number past the long range, leaves
            // longValue at 0, the same result as a missing key.
            _ = long.TryParse(value.ToString(), out long longValue);

            return longValue;
        }

        return 0;
    }

    public static int GetDictionaryKeyIntegerValue(Dictionary<string, object> keys, string key)
    {
        if (keys != null && keys.TryGetValue(key, out object? value))
        {
            _ = int.TryParse(value.ToString(), out int intValue);

            return intValue;
        }

        return 0;
    }

    public static bool GetDictionaryKeyBooleanValue(Dictionary<string, object> keys, string key)
    {
        if (keys != null && keys.TryGetValue(key, out object? value))
        {
            // bool.TryParse accepts only "True" or "False" text, ignoring case, so a stored "1"
            // yields false.
            _ = bool.TryParse(value.ToString(), out bool boolValue);

            return boolValue;
        }

        return false;
    }
}
