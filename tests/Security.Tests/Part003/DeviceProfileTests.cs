using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Helpers;
using Xunit;

namespace Security.Tests.Part003
{
    public class DeviceProfileTests
    {
        private static string CacheFile(string root, string apiKey) =>
            FileHelper.GetFilePath(FileHelper.GetFolderPath(root, apiKey), (int)ProfileType.DeviceProfile);

        [Fact]
        public void GetProfile_ServesAFreshCachedProfileWithoutAskingTheMachine()
        {
            using var tmp = new TempDir();
            var file = CacheFile(tmp.Path, "key1");
            FileHelper.SaveSettings(new LogFileProfile
            {
                lastSavedDateTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                Device = new DeviceProfile { SerialNumber = "SN1", Model = "M1", OsProfile = new OsProfile { GeoId = "244" } }
            }, file);

            var device = DeviceProfileHelper.GetProfile(tmp.Path, "key1", true);

            Assert.Equal(Path.Combine(tmp.Path, "key1", "LogFileProfile.xml"), file);
            Assert.Equal(("SN1", "M1", "244"), (device.SerialNumber, device.Model, device.OsProfile.GeoId));
            Assert.Equal("SN1", DeviceProfileHelper.GetLogFileProfile(tmp.Path, "key1", true).Device.SerialNumber);
        }

        [Fact]
        public void AnUnreadableCacheFileIsDeleted()
        {
            using var tmp = new TempDir();
            var file = CacheFile(tmp.Path, "key1");
            File.WriteAllText(file, "<LogFileProfile><broken");

            Assert.Null(FileHelper.GetLogFileProfileFromFile(file));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ErrorProfile_IsSavedReadBackAndRemoved()
        {
            using var tmp = new TempDir();
            var file = Path.Combine(tmp.Path, "key1", "ErrorProfile.xml");

            FileHelper.SaveErrorProfile(tmp.Path, "key1", new ShutdownPolicy { ServiceStatusCode = "1012", ServiceHttpStatus = System.Net.HttpStatusCode.Forbidden, ShutdownDurationInDays = 2 });
            var saved = FileHelper.GetErrorProfileFromFile(file);
            FileHelper.RemoveErrorProfile(tmp.Path, "key1");

            Assert.Equal(("1012", 2.0), (saved.ServiceStatusCode, saved.ShutdownDurationInDays));
            Assert.False(File.Exists(file));
        }

        [WindowsFact("reads WMI (Win32_ComputerSystem, Win32_BIOS, Win32_ComputerSystemProduct, Win32_OperatingSystem) and the registry")]
        public void GetProfile_WithNoCacheBuildsTheDeviceProfileAndSavesIt()
        {
            using var tmp = new TempDir();

            var device = DeviceProfileHelper.GetProfile(tmp.Path, "key1", true);

            Assert.False(string.IsNullOrEmpty(device.Manufacturer));
            Assert.False(string.IsNullOrEmpty(device.SerialNumber));
            Assert.False(string.IsNullOrEmpty(device.OsProfile.OsVersion));
            Assert.Equal(device.SerialNumber, FileHelper.GetLogFileProfileFromFile(CacheFile(tmp.Path, "key1")).Device.SerialNumber);
        }
    }
}
