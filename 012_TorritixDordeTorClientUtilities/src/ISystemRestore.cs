namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// System Restore points (WMI root\default SystemRestore).
    /// </summary>
    public interface ISystemRestore
    {
        uint GetRestorePointSequenceNumber(string description);

        int RestoreSystem(int restoreId);

        int DeleteRestorePoint(int sequenceNumber);

        uint GetLastRestoreStatus();

        bool IsValidRestorePoint(string description, int restoreId);
    }
}
