using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Dtdsel;
using Stubs.Seams.Registry;
using Stubs.Kernel32;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Helpers;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.Common.PathIntegrityControl;
using Torritix.TrustedDevice.SecureEventLog;
using Torritix.TrustedDevice.SecureEventLog.Cryptography;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.StaticPolicy;
using Torritix.TrustedDevice.Sel.Common.DataElements;
using Torritix.TrustedDevice.Sel.Interfaces;
using Xunit;

namespace Security.Tests.Part014
{
    /// <summary>
    /// The secure event log on the dtdsel stand-in, one log folder and secure store per test. The
    /// driver's key is read from RegistryAccess.Factory, which 013's command-line tests also set, so
    /// they share a collection.
    /// </summary>
    [Collection(nameof(RegistryAccess))]
    public sealed class SecureEventLogTests : IDisposable
    {
        private static readonly DtdselDriver Driver;
        private static readonly byte[] SigningKey;
        private static readonly InMemoryRegistryKeyFactory Registry = new InMemoryRegistryKeyFactory();
        private readonly string _dir = Directory.CreateTempSubdirectory("sel").FullName;
        private readonly EventLogRecorder _eventLog = new EventLogRecorder();
        private readonly SecureEventLogPolicy _policy = new SecureEventLogPolicy();
        private LogManager _manager;

        public SecureEventLogTests()
        {
            RegistryAccess.Factory = Registry;
            _manager = NewManager();
        }

        static SecureEventLogTests()
        {
            Driver = new DtdselDriver();
            ControlledFile.DriverStandIn = Driver.DeviceIoControl;
            ControlledFile.DriverStandInReadFilter = Driver.FilterRead;
            using (var service = Registry.CreateKey(@"System\CurrentControlSet\Services\dtdsel"))
            {
                service.SetValue("PublicKey", Driver.PublicKey);
            }
            PathIntegrityImplementationObject.NativeInterop = OperatingSystem.IsWindows() ? null : new UnixFileNativeInterop();
            using var key = new RsaSigningKey(2048);
            key.Create();
            SigningKey = key.GetBytes();
        }

        private LogManager NewManager() => new LogManager(null, _eventLog, null, _policy, eventFolder: Path.Combine(_dir, "logs"), secureStoragePath: _dir);

        private static Dictionary<string, object> Properties() => new SecureLogMetadata
        {
            ContentVersion = 2,
            RecordLength = 512,
            SigningAlgorithm = DtdselAlgorithm.Rsa,
            HashAlgorithm = DtdselHash.Sha256,
            SigningKey = SigningKey,
            SigningKeyLengthInBytes = 256
        }.GetProperties();

        private static RawEventData Event(ushort messageId, string text) => new RawEventData
        {
            Timestamp = new DateTime(2024, 5, 6, 7, 8, 9),
            Severity = EventSeverity.Warning,
            ComponentId = 7,
            MessageId = messageId,
            Data = Encoding.UTF8.GetBytes(text)
        };

        private static void AssertEvent(RawEventData expected, RawEventData actual)
        {
            Assert.Equal((expected.Timestamp, expected.Severity, expected.ComponentId, expected.MessageId), (actual.Timestamp, actual.Severity, actual.ComponentId, actual.MessageId));
            Assert.Equal(expected.Data, actual.Data);
        }

        private static List<SecureEventRecord> Notices(ISecureLog log) => log.GetEventEnumerator()
            .Where(e => e.ComponentId == SecureEventRecord.SystemComponentId)
            .Select(e => SecureEventRecord.Deserialize(Guid.Empty, e.Serialize())).ToList();

        [Fact]
        public void Manager_ReadsTheDriverKey()
        {
            Assert.True(_manager.IsSecured);
            Assert.Equal(Driver.PublicKey, _manager.PublicKey);
        }

        [Fact]
        public void Create_MakesTheMetadataAndAFirstFileThatStartsWithANewFileNotice()
        {
            using var log = _manager.Create("Sys", Properties());

            Assert.True(File.Exists(Path.Combine(_dir, "logs", "Sys", _manager.MetadataFileName)));
            Assert.Equal(new[] { "Sys_File.0" }, log.Logs.Select(l => l.FileInfoFilename));
            var notice = Assert.Single(Notices(log));
            Assert.Equal((ushort)SystemNotificationEventRecordSystemMessageId.NewEventLogFile, notice.MessageId);
        }

        [Fact]
        public void WrittenEvents_ReadBackWithSeverityIdsAndData()
        {
            using var log = _manager.Create("Sys", Properties());
            var written = new[] { Event(42, "first"), Event(43, "second") };
            foreach (var e in written)
            {
                log.WriteEvent(e);
            }

            log.ReadEvents();
            var read = log.Events.Values.Where(e => e.ComponentId == 7).ToList();
            var enumerated = log.GetEventEnumerator().Where(e => e.ComponentId == 7).ToList();

            Assert.Equal(2, read.Count);
            Assert.Equal(2, enumerated.Count);
            for (var i = 0; i < written.Length; i++)
            {
                AssertEvent(written[i], read[i]);
                AssertEvent(written[i], enumerated[i]);
            }
        }

        [Fact]
        public void Open_FindsTheFilesAndEventsOfAnExistingLog()
        {
            var written = Event(42, "kept");
            using (var log = _manager.Create("Sys", Properties()))
            {
                log.WriteEvent(written);
            }

            using var again = _manager.Open("Sys", Properties());

            Assert.Equal(new[] { "Sys_File.0" }, again.Logs.Select(l => l.FileInfoFilename));
            AssertEvent(written, again.GetEventEnumerator().Single(e => e.ComponentId == 7));
            again.WriteEvent(Event(43, "more"));
            Assert.Equal(2, again.GetEventEnumerator().Count(e => e.ComponentId == 7));
        }

        [Fact]
        public void Open_WithoutItsMetadata_RecoversTheFilesAndReadsEachEventOnce()
        {
            using (var log = _manager.Create("Sys", Properties()))
            {
                log.WriteEvent(Event(42, "kept"));
            }
            File.Delete(Path.Combine(_dir, "logs", "Sys", _manager.MetadataFileName));

            using var again = _manager.Open("Sys", Properties());

            again.ReadEvents();
            Assert.Single(again.Events.Values, e => e.ComponentId == 7);
        }

        [Fact]
        public void Log_RollsOverBySizeAndByHand()
        {
            _policy.MaxFileSizeInBytes = 1024;
            using var log = _manager.Create("Sys", Properties());
            log.WriteEvent(Event(1, "fills the file"));
            log.WriteEvent(Event(2, "goes to a new file"));
            log.Rollover(RolloverReason.Manual);

            Assert.Equal(3, log.Logs.Count);
            var notices = Notices(log).Select(n => ((SystemNotificationEventRecordSystemMessageId)n.MessageId, n.Data == null ? 0 : BitConverter.ToUInt32(n.Data))).ToList();
            Assert.Equal(new[]
            {
                (SystemNotificationEventRecordSystemMessageId.NewEventLogFile, 0u),
                (SystemNotificationEventRecordSystemMessageId.EventQueueRollover, 0u),
                (SystemNotificationEventRecordSystemMessageId.EventLogFileClosed, (uint)RolloverReason.MaxLogFileSizeExceeded),
                (SystemNotificationEventRecordSystemMessageId.EventQueueRollover, 0u),
                (SystemNotificationEventRecordSystemMessageId.ComponentInitialization, (uint)RolloverReason.Manual)
            }, notices);
            Assert.Contains(log.OpenLogFile(log.Logs[1]), e => e.ComponentId == 7 && e.MessageId == 2);
        }

        [Fact]
        public void Delete_RemovesTheLogAndItsSecret()
        {
            _manager.Create("Sys", Properties()).Close();
            Assert.True(_manager.LogExists("Sys"));

            _manager.Delete("Sys");

            Assert.False(_manager.LogExists("Sys"));
            Assert.Throws<KeyNotFoundException>(() => _manager.SecureStorage.RetrieveData("Sys"));
            using var created = _manager.Create("Sys", Properties());
            Assert.Single(created.Logs);
        }

        [Fact]
        public void SigningKey_IsKeptProtectedInSecureStorage()
        {
            using var key = new RsaSigningKey(2048);
            key.Create(_manager.SecureStorage, "signing");
            _manager.Dispose();
            _manager = NewManager();

            using var opened = new RsaSigningKey();
            opened.Open(_manager.SecureStorage, "signing");

            Assert.Equal(key.PublicKey.Modulus, opened.PublicKey.Modulus);
            Assert.DoesNotContain(Convert.ToBase64String(key.GetBytes()), File.ReadAllText(Path.Combine(_dir, "logdata.xml")));

            _manager.Dispose();
            string store = Path.Combine(_dir, "logdata.xml");
            File.WriteAllText(store, Regex.Replace(File.ReadAllText(store), "<signing>[^<]*</signing>", "<signing>" + Convert.ToBase64String(new byte[40]) + "</signing>"));
            _manager = NewManager();
            Assert.ThrowsAny<CryptographicException>(() => new RsaSigningKey(2048).Create(_manager.SecureStorage, "signing"));
        }

        [Fact]
        public void SecuredSerializer_SignsARecordBoundToItsOffsetAndReadsItBack()
        {
            using var key = new BcryptRsaKey();
            key.SetBlob(SigningKey);
            var initialHash = SHA256.HashData(Encoding.UTF8.GetBytes("Sys_File.0"));
            var serializer = new SecuredSerializer(512, 256, initialHash, 512, key);
            var written = Event(42, "signed");

            var record = serializer.SignObject(written);

            Assert.Equal(512, record.Length);
            AssertEvent(written, serializer.Deserialize(record));
            bool Verifies(long offset) => key.VerifyHash(serializer.GetHashedData(record[..256], initialHash, BitConverter.GetBytes(offset)), record[256..], HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
            Assert.True(Verifies(512));
            Assert.False(Verifies(0));
        }

        [Fact]
        public void ChangedRecord_IsReportedAsCorruptOnceWithARollover()
        {
            using var log = _manager.Create("Sys", Properties());
            log.WriteEvent(Event(42, "to be changed"));
            var file = Path.Combine(_dir, "logs", "Sys", "Sys_File.0.dlog");
            var bytes = File.ReadAllBytes(file);
            bytes[512 + 20] ^= 1;
            File.WriteAllBytes(file, bytes);

            Assert.DoesNotContain(log.GetEventEnumerator(), e => e.ComponentId == 7);
            log.GetEventEnumerator().ToList();

            Assert.Equal(2, log.Logs.Count);
            var notice = Assert.IsType<SystemNotificationCorruptedRecordEventRecord>(Assert.Single(Notices(log), n => n is SystemNotificationCorruptedRecordEventRecord));
            Assert.Equal(("Sys_File.0", 512L), (notice.FileName, notice.Offset));
            log.ReadEvents();
            Assert.Contains(Notices(log), n => n.MessageId == (ushort)SystemNotificationEventRecordSystemMessageId.BadRecordFound);
        }

        [Fact]
        public void MissingSecret_IsTamperingReportedToTheEventLog()
        {
            _manager.Create("Sys", Properties()).Close();
            _manager.SecureStorage.DeleteData("Sys");

            var error = Assert.Throws<SecureEventLogException>(() => _manager.Open("Sys", Properties()));

            Assert.IsType<SecureEventLogTamperException>(error.InnerException);
            Assert.Contains((EventLogSource.SecureEventLog, EventId.DataLogCorrupt, "Sys"), _eventLog.Events);
        }

        public void Dispose()
        {
            _manager.Dispose();
            Directory.Delete(_dir, true);
        }

        private sealed class EventLogRecorder : IWindowsEventLogger
        {
            public List<(EventLogSource, EventId, object)> Events { get; } = new List<(EventLogSource, EventId, object)>();

            public void WriteEventLog(EventLogSource eventSource, EventId eventId, ILogHelper logHelper, byte[] extraData, params object[] args)
            {
                Events.Add((eventSource, eventId, args.FirstOrDefault()));
            }
        }
    }
}
