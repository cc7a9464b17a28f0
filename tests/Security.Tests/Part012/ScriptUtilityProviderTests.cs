using System.Text.Json;
using Torritix.DordeTor.Client.AgentContracts;
using Torritix.DordeTor.Client.Contracts;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DomainModel.DriverUpdate;
using Torritix.DordeTor.Client.Utilities.AddOnUtility;
using Xunit;

namespace Security.Tests.Part012
{
    public class ScriptUtilityProviderTests
    {
        /// <summary>The agent's data store as far as these tests need it; other calls throw.</summary>
        private sealed class FakeDataStore : ICentralDataStore
        {
            public string ProgramDataDir { get; set; }
            public string Culture { get; set; }
            public List<AlertDetails> Alerts { get; set; } = new();

            public Task<InstallDetails> GetInstallDetailsAsync() => Task.FromResult(new InstallDetails { ProgramDataDir = ProgramDataDir });
            public Task<string> GetAppSettingsValueAsync(EAppSetting key) => Task.FromResult(key == EAppSetting.SACurrentUserLocalAppSA ? Culture : null);
            public Task<List<AlertDetails>> GetAlertDetailsAsync() => Task.FromResult(Alerts);
            public Task<bool> IsUIBusyAsync() => throw new NotSupportedException();
            public Task<bool> IsServiceBusyAsync() => throw new NotSupportedException();
            public Task<object> GetDynamicDataAsync(string tableName) => throw new NotSupportedException();
            public Task<EProjectType> GetSubClientTypeAsync() => throw new NotSupportedException();
            public Task<ESoftwareScanType> GetScanTypeWhichHasOptimizationsAvailableAsync() => throw new NotSupportedException();
            public Task<bool> SaveAppSettingValueAsync(EAppSetting key, string value, bool needsEncryption) => throw new NotSupportedException();
            public Task<IEnumerable<HardwareDiagResults>> GetHardwareDiagsAsync() => throw new NotSupportedException();
            public Task<DeviceDetails> GetDeviceDetailsAsync() => throw new NotSupportedException();
            public Task<List<PupGroup>> GetAntiVirusPupDetailsAsync(bool isWindowsAntiVirus) => throw new NotSupportedException();
            public Task<List<DriverScanDetails>> GetLastScanDriverDetailsAsync() => throw new NotSupportedException();
        }

        /// <summary>An upload service that records what it is given and answers as told.</summary>
        private sealed class FakeUpload : IFileUpload
        {
            public List<DebugLogsRequest> Requests { get; } = new();
            public FusDetails Answer { get; set; }
            public string StatusCode { get; set; }

            public Task<FusDetails> UploadDebugLogsAsync(List<DebugLogsRequest> debugLogsRequests)
            {
                Requests.AddRange(debugLogsRequests);
                return Task.FromResult(Answer);
            }

            public Task<ClientInfoServiceDetails> UploadAddOnInfoAsync(List<AddOnDetails> addOnDetails, EClientInfoUploadReason uploadReason)
                => Task.FromResult(new ClientInfoServiceDetails { ResponseStatusCode = uploadReason == EClientInfoUploadReason.AgentPeriodicSync ? StatusCode : null });

            public Task<bool> UploadOobeCollectionsAsync() => throw new NotSupportedException();
        }

        [Fact]
        public void AddOnMessage_ReadsBackTheValueOfItsKey()
        {
            string data = JsonSerializer.Serialize(ScriptUtilityProvider.GenerateAddOnMessage("done"));

            Assert.Equal("done", ScriptUtilityProvider.ReadAddOnDataKeyValue(data, "specificdata"));
            Assert.Null(ScriptUtilityProvider.ReadAddOnDataKeyValue(data, "Other"));
            Assert.Equal(string.Empty, ScriptUtilityProvider.ReadAddOnDataKeyValue("[1]", "SpecificData"));
            Assert.Empty(ScriptUtilityProvider.ConvertAddOnDataStringToObject("{not json"));
        }

        [Theory]
        [InlineData("Valid", true)]
        [InlineData("Deleted", false)]
        [InlineData("junk", false)]
        public void CheckIsAddOnValid_RefusesDeletedAndUnknownStatuses(string status, bool expected)
        {
            Assert.Equal(expected, ScriptUtilityProvider.CheckIsAddOnValid(status));
        }

        [Fact]
        public void DeleteFiles_RemovesFilesAndFoldersAndReportsWhatIsNotThere()
        {
            using var dir = new TempDir();
            string file = dir.File("a.txt", "x");
            dir.File("sub/b.txt", "y");

            Assert.True(ScriptUtilityProvider.DeleteFiles(file));
            Assert.True(ScriptUtilityProvider.DeleteFiles(Path.Combine(dir.Path, "sub")));
            Assert.False(ScriptUtilityProvider.DeleteFiles(file));
            Assert.False(ScriptUtilityProvider.DeleteFiles(" "));
            Assert.Empty(Directory.EnumerateFileSystemEntries(dir.Path));
        }

        [Fact]
        public void AddOnScript_IsFoundByItsNotificationFileAndClassifiedByExtension()
        {
            using var dir = new TempDir();
            string script = dir.File("N1/Notification.PS1", "Write-Host");
            dir.File("N2/Notification.csx", "return;");
            dir.File("N3/Other.csx", "return;");

            Assert.Equal(script, ScriptUtilityProvider.GetAddOnScriptFilePath("N1", dir.Path));
            Assert.Equal(AddonFileType.Powershell, ScriptUtilityProvider.GetAddonFileType("N1", dir.Path));
            Assert.Equal(AddonFileType.Csx, ScriptUtilityProvider.GetAddonFileType("N2", dir.Path));
            Assert.Equal(AddonFileType.None, ScriptUtilityProvider.GetAddonFileType("N3", dir.Path));
            Assert.Equal(string.Empty, ScriptUtilityProvider.GetAddOnScriptFilePath("N3", dir.Path));
            Assert.Equal("Hello", ScriptUtilityProvider.ReadScript(dir.File("s.csx", "Hello")));
            Assert.Null(ScriptUtilityProvider.ReadScript(Path.Combine(dir.Path, "none.csx")));
        }

        [Fact]
        public void TakeoverHtml_GetsTheCulturesValuesReplaced()
        {
            using var dir = new TempDir();
            string folder = Path.Combine("Downloads", "Notification", "AddOns", "N1");
            dir.File(Path.Combine(folder, "TakeOver.html"), "<h1>{TITLE}</h1><p>{BODY}</p>");
            dir.File(Path.Combine(folder, "fr-FR.json"), "{\"TakeOverInfo\":{\"{TITLE}\":\"Bonjour\",\"{BODY}\":\"Texte\"}}");
            dir.File(Path.Combine(folder, "en-US.json"), "{\"TakeOverInfo\":{\"{TITLE}\":\"Hello\"}}");
            var store = new FakeDataStore { ProgramDataDir = dir.Path, Culture = "fr-FR" };

            Assert.Equal("<h1>Bonjour</h1><p>Texte</p>", ScriptUtilityProvider.GetTakeoverHtmlContents("N1", store, EFeaurePath.AddOn));
            Assert.Equal(string.Empty, ScriptUtilityProvider.GetTakeoverHtmlContents("N2", store, EFeaurePath.AddOn));
            store.Culture = " ";
            Assert.Equal("Hello", ScriptUtilityProvider.GetAddOnWacInfoDetails("N1", store, EFeaurePath.AddOn).TakeOverInfo["{TITLE}"]);
            Assert.Null(ScriptUtilityProvider.GetAddOnWacInfoDetails("N2", store, EFeaurePath.AddOn));
        }

        [Fact]
        public void FullSysInfo_PrefersTheBaseSnapshotToTheFullOne()
        {
            using var dir = new TempDir();
            var store = new FakeDataStore { ProgramDataDir = dir.Path };
            Assert.Null(ScriptUtilityProvider.GetFull_sysinfo_Object(store));

            dir.File("FullSysInfo/full_sysinfo.json", "{\"SysInfo\":{\"SchemaVersion\":\"full\"}}");
            Assert.Equal("full", ScriptUtilityProvider.GetFull_sysinfo_Object(store).SysInfo.SchemaVersion);
            dir.File("FullSysInfo/full_sysinfo_base.json", "{\"SysInfo\":{\"SchemaVersion\":\"base\"}}");
            Assert.Equal("base", ScriptUtilityProvider.GetFull_sysinfo_Object(store).SysInfo.SchemaVersion);
        }

        [Fact]
        public void LocalAppDataFolder_IsTheAccountsOwnAndNeedsNoDataRoot()
        {
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), FolderPath.GetFolderPath(EFeaurePath.LocalAppData, null));
        }

        [Fact]
        public void UploadDebugLogs_SendsTheFilesThatExistAsCustomAddOnLogs()
        {
            using var dir = new TempDir();
            string log = dir.File("a.log", "x");
            var files = new List<string> { log, Path.Combine(dir.Path, "missing.log") };
            var upload = new FakeUpload { Answer = new FusDetails { Status = true, FusId = "F1" } };

            Assert.True(ScriptUtilityProvider.UploadDebugLogs(files, upload));

            DebugLogsRequest request = Assert.Single(upload.Requests);
            Assert.Equal(EDebugLogType.CustomAddOns, request.DebugLogType);
            Assert.Equal(new[] { log }, request.LogFilePath);
            upload.Answer = new FusDetails { Status = true };
            Assert.False(ScriptUtilityProvider.UploadDebugLogs(new List<string> { log }, upload));
            Assert.False(ScriptUtilityProvider.UploadDebugLogs(new List<string> { Path.Combine(dir.Path, "none") }, upload));
            Assert.Equal(2, upload.Requests.Count);
        }

        [Fact]
        public void UploadAddOnInfo_SucceedsOnlyOnStatusCode10()
        {
            var details = new AddOnDetails { ID = "N1" };

            Assert.True(ScriptUtilityProvider.UploadAddOnInfo(details, new FakeUpload { StatusCode = "10" }));
            Assert.False(ScriptUtilityProvider.UploadAddOnInfo(details, new FakeUpload { StatusCode = "11" }));
            Assert.False(ScriptUtilityProvider.UploadAddOnInfo(details, null));
        }

        [Fact]
        public void Alerts_AreFoundByCaseIdAndActionableWhenACaseIsOpenOrUpdatesAreAvailable()
        {
            var store = new FakeDataStore();
            store.Alerts.Add(new AlertDetails { CaseId = "C-1" });
            store.Alerts[0].AlertRecommendations.RecommendationStatus = ERecommendationStatus.NO;

            Assert.True(ScriptUtilityProvider.IsAlertDetailsPresentForCaseId("c-1", store));
            Assert.False(ScriptUtilityProvider.IsActionableHardwareFailureExists(store));
            store.Alerts[0].AlertRecommendations.RecommendationStatus = ERecommendationStatus.UpdatesAvailable;
            Assert.True(ScriptUtilityProvider.IsActionableHardwareFailureExists(store));
            store.Alerts.Add(new AlertDetails { AlertRecommendations = null });
            store.Alerts.Reverse();
            Assert.False(ScriptUtilityProvider.IsActionableHardwareFailureExists(store));
        }

        [Fact]
        public void WriteToJsonFile_LeavesOutNullValues()
        {
            using var dir = new TempDir();
            string file = Path.Combine(dir.Path, "out.json");

            Assert.True(ScriptUtilityProvider.WriteToJsonFile(file, new { ID = "N1", Name = (string)null }));
            Assert.Equal("N1", JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("ID").GetString());
            Assert.DoesNotContain("Name", File.ReadAllText(file));
            Assert.False(ScriptUtilityProvider.WriteToJsonFile(Path.Combine(dir.Path, "no", "out.json"), 1));
        }

        [Fact]
        public void GetLOBDetails_TellsCommercialModelLines()
        {
            Assert.Equal(ELob.Commercial, ScriptUtilityProvider.GetLOBDetails("Latitude 5440"));
            Assert.Equal(ELob.Commercial, ScriptUtilityProvider.GetLOBDetails("OptiPlex 7060"));
            Assert.Equal(ELob.Consumer, ScriptUtilityProvider.GetLOBDetails("XPS 13 9340"));
            Assert.Equal(ELob.Consumer, ScriptUtilityProvider.GetLOBDetails(null));
        }

        [Fact]
        public void DdvSummaryLog_ListsTheInstalledApplications()
        {
            using var dir = new TempDir();
            string file = dir.File("x_DCSA_Summary-Log.xml",
                "<DCSA_Summary_Log><Software_Inventory><Application Name=\"Foo Bar Pro\"/><Application Name=\"Baz\"/></Software_Inventory></DCSA_Summary_Log>");

            var applications = ScriptUtilityProvider.GetDdvSummaryLogInfo(file).Software_Inventory.Application;

            Assert.Equal(new[] { "Foo Bar Pro", "Baz" }, applications.Select(a => a.Name));
        }
    }
}
