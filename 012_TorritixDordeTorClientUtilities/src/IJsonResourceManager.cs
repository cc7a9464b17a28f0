namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Localized strings loaded from a JSON resource file.
    /// </summary>
    public interface IJsonResourceManager
    {
        string GetLocalValue(string key);
    }
}
