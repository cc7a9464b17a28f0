using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Stubs.Kernel32;
using Stubs.Seams.Registry;
using Torritix.Client.Framework.Security;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.Common.PathIntegrityControl;
using Torritix.TrustedDevice.Common.ProducerConsumer;
using Xunit;

namespace Security.Tests.Part013
{
    public class ProgramDataTests
    {
        /// <summary>Records the calls made on the secure storage that ProgramDataCleanseService is handed.</summary>
        public class StorageCalls : DispatchProxy
        {
            public readonly List<string> Calls = new List<string>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                lock (Calls) Calls.Add(targetMethod.Name + " " + args[0]);
                return null;
            }
        }

        private static INativeInterop FileCalls => OperatingSystem.IsWindows() ? null : new UnixFileNativeInterop();

        [Fact]
        public void Cleanse_RotatesKeysClearsQueuesAndStampsOnce()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            string legacyKey = Path.Combine(root, "trusteddevice", "biosevents", "privatessr.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(legacyKey));
            File.WriteAllText(legacyKey, "key");
            var registry = new InMemoryRegistryKeyFactory();
            registry.CreateKey(@"Software\Torritix\TrustedDevice\EventQueuesSSR\BIOSEventsSSR").Dispose();
            var storage = DispatchProxy.Create<ISecureStorage, StorageCalls>();
            var service = new ProgramDataCleanseService(new LogHelper(), new PathIntegrityImplementation(null, FileCalls), storage, registry, root);

            service.RunIfNeeded();

            Assert.False(File.Exists(legacyKey));
            Assert.Throws<KeyNotFoundException>(() => registry.OpenKey(@"Software\Torritix\TrustedDevice\EventQueuesSSR"));
            Assert.True(Directory.Exists(Path.Combine(root, "trusteddevice", "private", "ioaevents")));
            var calls = ((StorageCalls)(object)storage).Calls;
            Assert.Contains("DeleteDcfBackupStore " + legacyKey, calls);
            Assert.Contains("DeleteSelQueueFileStore IoAEventsSSR", calls);
            string stamp = Path.Combine(root, "trusteddevice", "private", ".pdsecversion");
            Assert.Equal("4", File.ReadAllText(stamp));

            // Once stamped, the cleanse does not run again.
            File.WriteAllText(legacyKey, "new key");
            service.RunIfNeeded();
            Assert.True(File.Exists(legacyKey));
        }

        [Fact]
        public void Cleanse_SkipsALinkedKeyAndWithholdsTheStamp()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            string outside = Path.Combine(Directory.CreateTempSubdirectory().FullName, "victim");
            File.WriteAllText(outside, "keep");
            string legacyKey = Path.Combine(root, "trusteddevice", "ioadatassr.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(legacyKey));
            File.CreateSymbolicLink(legacyKey, outside);
            var service = new ProgramDataCleanseService(null, new PathIntegrityImplementation(null, FileCalls),
                DispatchProxy.Create<ISecureStorage, StorageCalls>(), new InMemoryRegistryKeyFactory(), root);

            service.RunIfNeeded();

            Assert.True(File.Exists(outside));
            Assert.False(File.Exists(Path.Combine(root, "trusteddevice", "private", ".pdsecversion")));
        }

        [Fact]
        public void PathIntegrity_RefusesRedirectedPaths()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            var integrity = new PathIntegrityImplementation(null, FileCalls);
            string dir = Path.Combine(root, "a", "b");
            Assert.Equal(dir, integrity.CreateDirectoryWithDesiredAcls(dir).FullName);
            Assert.True(integrity.ValidatePathBeforeWrite(Path.Combine(dir, "new.json")));
            Assert.True(integrity.ValidateCorrectPathIntegrity(dir, isDirectory: true));

            string link = Path.Combine(root, "link");
            Directory.CreateSymbolicLink(link, dir);
            Assert.False(integrity.ValidatePathBeforeWrite(Path.Combine(link, "new.json")));
            Assert.False(integrity.ValidateCorrectPathIntegrity(link, noSymlinkCorrection: true, isDirectory: true));
            Assert.True(Directory.Exists(link));
            // Without noSymlinkCorrection the link itself is removed, and its target kept.
            Assert.False(integrity.ValidateCorrectPathIntegrity(link, isDirectory: true));
            Assert.False(Directory.Exists(link));
            Assert.True(Directory.Exists(dir));
        }

        [Fact]
        public void WriteJsonBlobResult_WritesTheFileAndTheRegistryValue()
        {
            PathIntegrityImplementationObject.NativeInterop = FileCalls;
            var registry = new InMemoryRegistryKeyFactory();
            string pluginId = Guid.NewGuid().ToString();
            var writer = new WriteJsonBlobResult(registry, new LogHelper(), new PathIntegrityImplementationObject());
            using var folder = new TempDir();
            try
            {
                writer.WriteJsonResult("bios", "{ \"result\": 10, \"detail\": \"first\" }", pluginId);
                writer.WriteJsonResult("bios", "{ \"result\": 1 }", pluginId);

                Assert.Equal("{ \"result\": 1 }", File.ReadAllText(writer.JsonResultFilePath));
                using var key = registry.OpenKey(RegistryHive.LocalMachine, @"Software\Torritix\TrustedDevice\Results");
                Assert.Equal("{\"result\":1}", key.QueryValue<string>(pluginId + ".json"));
                Assert.Throws<ArgumentNullException>(() => writer.WriteJsonResult("bios", "", pluginId));

                // A symbolic link at the result path is not written through.
                File.Delete(writer.JsonResultFilePath);
                string target = folder.File("target.json", "target");
                File.CreateSymbolicLink(writer.JsonResultFilePath, target);
                writer.WriteJsonResult("bios", "{ \"result\": 2 }", pluginId);
                Assert.Equal("target", File.ReadAllText(target));
            }
            finally
            {
                File.Delete(writer.JsonResultFilePath);
            }
        }
    }
}
