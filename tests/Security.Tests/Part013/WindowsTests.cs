using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Helpers;
using Xunit;
using EventId = Torritix.TrustedDevice.Common.Enums.EventId;

namespace Security.Tests.Part013
{
    public class WindowsTests
    {
        [WindowsFact("writes to the Windows event log (and registers its source, as an administrator)")]
        public void WindowsEventLogger_WritesTheMessageOfTheId()
        {
            string text = "test " + Guid.NewGuid();
            new WindowsEventLogger().WriteEventLog(EventLogSource.BiosVerification, EventId.UtilityInformationMsgEventId, new LogHelper(), null, text);

            using var log = new EventLog("Torritix");
            var entry = log.Entries.Cast<EventLogEntry>().Last(e => e.InstanceId == (long)EventId.UtilityInformationMsgEventId);
            Assert.Equal(text, entry.Message);
            Assert.Throws<ArgumentException>(() => new WindowsEventLogger().WriteEventLog(EventLogSource.BiosVerification, EventId.UnknownId, null, null));
        }

        [WindowsFact("reads the Windows event log (and registers a source, as an administrator)")]
        public void EventLoggerHelper_ReadsTheNewestVerificationResult()
        {
            const string source = "Torritix Trusted Device test";
            if (!EventLog.SourceExists(source)) EventLog.CreateEventSource(source, "Torritix Trusted Device");
            EventLog.WriteEntry(source, "BIOS verification failed with code 1.\r\n\r\nHashAlgorithm: SHA256", EventLogEntryType.Error, (int)EventId.BVFailure);

            var result = EventLoggerHelper.GetWELData($"*[System/EventID={(int)EventId.BVFailure}]", null, new Log("test"));

            Assert.Equal("1", result.ReturnCode);
            Assert.Contains("HashAlgorithm: SHA256", result.Description);
        }

        [WindowsFact("asks WMI and the registry")]
        public void WmiConsoleHelper_ReadsTheMachineFacts()
        {
            var wmi = new WmiConsoleHelper();
            Assert.False(string.IsNullOrEmpty(wmi.GetOsVersion()));
            Assert.False(string.IsNullOrEmpty(wmi.GetProcessor()));
            Assert.False(string.IsNullOrEmpty(wmi.GetLastBootTime()));
            wmi.GetRebootPending();
        }

        [WindowsFact("reads this process's Windows token")]
        public void SystemInfo_TellsWhetherTheUserIsAnAdministrator()
        {
            using var identity = WindowsIdentity.GetCurrent();
            Assert.Equal(new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator), SystemInfo.IsAdministrator());
        }
    }
}
