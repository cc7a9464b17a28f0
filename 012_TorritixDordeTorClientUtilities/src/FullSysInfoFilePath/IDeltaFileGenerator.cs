namespace Torritix.DordeTor.Client.Utilities.FullSysInfoFilePath
{
    /// <summary>
    /// Text patches between two system-information snapshots.
    /// </summary>
    public interface IDeltaFileGenerator
    {
        bool GeneratePatch(string baseFile, string compareFile, string patchFilePath);

        bool GenerateDelta(string patchSysInfo, string fullSysInfo, string deltaFilePath);
    }
}
