using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DomainModel.DriverUpdate;

namespace Torritix.DordeTor.Client.Contracts
{
    /// <summary>
    /// The agent's central data store, as add-on scripts reach it. Its implementation is in the
    /// agent service, which hands it to ScriptUtilityProvider; this code holds none.
    /// </summary>
    public interface ICentralDataStore
    {
        Task<bool> IsUIBusyAsync();

        Task<bool> IsServiceBusyAsync();

        Task<object> GetDynamicDataAsync(string tableName);

        Task<InstallDetails> GetInstallDetailsAsync();

        Task<EProjectType> GetSubClientTypeAsync();

        Task<ESoftwareScanType> GetScanTypeWhichHasOptimizationsAvailableAsync();

        Task<string> GetAppSettingsValueAsync(EAppSetting key);

        Task<bool> SaveAppSettingValueAsync(EAppSetting key, string value, bool needsEncryption);

        Task<List<AlertDetails>> GetAlertDetailsAsync();

        Task<IEnumerable<HardwareDiagResults>> GetHardwareDiagsAsync();

        Task<DeviceDetails> GetDeviceDetailsAsync();

        Task<List<PupGroup>> GetAntiVirusPupDetailsAsync(bool isWindowsAntiVirus);

        Task<List<DriverScanDetails>> GetLastScanDriverDetailsAsync();
    }
}
