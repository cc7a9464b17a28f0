namespace Torritix.DordeTor.Client.Utilities.KeyCodeConverters
{
    /// <summary>
    /// Loads the server access codes into TorritixServerAccessProvider.
    /// </summary>
    public interface IKeyCodeConverter
    {
        void SetFieldValue(string assemblyName = null);
    }
}
