using System;
using System.ComponentModel;
using System.IO;
using Stubs.Kernel32;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Xunit;

namespace Security.Tests.Part004
{
    public class PathTests
    {
        [Fact]
        public void FileLock_HoldsTheFileUntilUnlocked()
        {
            var path = TestCerts.TempFile("x");
            using (var fileLock = new FileLock(path, true, new FileLockOptions(FileShare.None)))
            {
                Assert.Throws<IOException>(() => File.OpenWrite(path));
                fileLock.Unlock();
                File.OpenWrite(path).Dispose();
            }
            File.Delete(path);
        }

        [Fact]
        public void ValidatePaths_AcceptExistingAbsolutePaths()
        {
            var file = TestCerts.TempFile("x");
            Assert.Equal(PathCheckErrorCodes.SUCCESS, PathHelper.ValidateFilePath(file));
            Assert.Equal(PathCheckErrorCodes.SUCCESS, PathHelper.ValidateDirectoryPath(Path.GetDirectoryName(file)));
            File.Delete(file);
        }

        [Fact]
        public void ValidatePaths_RefuseBadPaths()
        {
            var dir = Path.GetTempPath();
            Assert.Equal(PathCheckErrorCodes.ERROR_PATH_CONTAINS_INVALID_CHARACTER, PathHelper.ValidateFilePath(Path.Combine(dir, "a|b")));
            Assert.Equal(PathCheckErrorCodes.ERROR_PATH_IS_NOT_ROOTED, PathHelper.ValidateFilePath("relative.txt"));
            Assert.Equal(PathCheckErrorCodes.ERROR_PATH_IS_RELATIVE, PathHelper.ValidateFilePath(Path.Combine(dir, "x", "..", "y")));
            Assert.Equal(PathCheckErrorCodes.ERROR_FILE_DOES_NOT_EXIST, PathHelper.ValidateFilePath(Path.Combine(dir, Guid.NewGuid().ToString())));
            Assert.Equal(PathCheckErrorCodes.ERROR_DIRECTORY_DOES_NOT_EXIST, PathHelper.ValidateDirectoryPath(Path.Combine(dir, Guid.NewGuid().ToString())));
            Assert.Equal(PathCheckErrorCodes.SUCCESS, PathHelper.ValidateFilePath("relative.txt", PathCheckOption.IgnoreIsAbsoluteCheck | PathCheckOption.IgnoreIsNotCanonicalCheck | PathCheckOption.IgnorePathDoesNotExistCheck));
            Assert.Equal(PathCheckErrorCodes.ERROR_PATH_IS_NOT_ROOTED, PathHelper.ValidateFilePath("relative.txt", PathCheckOption.IgnoreInvalidCharacterCheck));
            Assert.Equal(PathCheckErrorCodes.ERROR_PATH_CONTAINS_INVALID_CHARACTER, PathHelper.ValidateFilePath(Path.Combine(dir, "a|b"), PathCheckOption.IgnorePathContainsQuotationCheck));
            Assert.Throws<InvalidEnumArgumentException>(() => PathHelper.ValidateFilePath(dir, (PathCheckOption)0x100));
            Assert.Throws<ArgumentException>(() => new FileLock("relative.txt", PathCheckOption.None));
        }

        [Fact]
        public void CheckPathRedirection_FindsASymbolicLinkOnThePathOrAParent()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            var real = Directory.CreateDirectory(Path.Combine(root, "real")).FullName;
            var file = Path.Combine(real, "f.txt");
            File.WriteAllText(file, "x");
            var link = Path.Combine(root, "link");
            Directory.CreateSymbolicLink(link, real);
            var native = new UnixFileNativeInterop();

            Assert.Equal(PathRedirectionReturn.PathIsNormal, PathHelper.CheckPathRedirection(file, native));
            Assert.Equal(PathRedirectionReturn.SymbolicLinkDetected, PathHelper.CheckPathRedirection(link, native));
            Assert.Equal(PathRedirectionReturn.SymbolicLinkDetected, PathHelper.CheckPathRedirection(Path.Combine(link, "f.txt"), native));
            Assert.Equal(PathRedirectionReturn.PathIsNormal, PathHelper.CheckPathRedirection(Path.Combine(link, "f.txt"), native, RedirectionCheckOption.IgnoreSymbolicLink));
            Assert.Equal(PathRedirectionReturn.SymbolicLinkDetected, PathHelper.CheckPathRedirection(link, native, RedirectionCheckOption.IgnoreDevicePathCheck));
            Assert.Equal(PathRedirectionReturn.PathDoesNotExist, PathHelper.CheckPathRedirection(Path.Combine(real, "none"), native, RedirectionCheckOption.None));
            Directory.Delete(root, true);
        }
    }
}
