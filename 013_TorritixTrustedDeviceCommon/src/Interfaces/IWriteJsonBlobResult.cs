namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Common Json result blob interface 
    /// </summary>
    public interface IWriteJsonBlobResult
    {
        /// <summary>
        /// Gets/Sets the Json result file path
        /// </summary>
        string JsonResultFilePath { get; set; }

        /// <summary>
        /// Write Json Result to the result blob file
        /// </summary>
        /// <param name="pluginName">The plugin/manager name</param>
        /// <param name="jsonResultBlob">The result blob in Json format</param>
        /// <param name="pluginID">The plugin GUID</param>
        void WriteJsonResult(string pluginName, string jsonResultBlob, string pluginID);
    }
}
