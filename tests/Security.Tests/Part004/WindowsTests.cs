using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Xunit;

namespace Security.Tests.Part004
{
    public class WindowsTests
    {
        // An Authenticode-signed file of the running .NET itself.
        private static readonly string SignedDll = typeof(object).Assembly.Location;

        private static int VerifyPe(VerifierOption options, string path)
        {
            using var fileLock = new FileLock(path);
            return new PeAuthenticodeVerifier(options).Verify(fileLock);
        }

        [WindowsFact("WinVerifyTrust checks Authenticode signatures")]
        public void PeAuthenticodeVerifier_AcceptsASignedFile_AndRefusesUnsignedOrTamperedOnes()
        {
            var tampered = Path.GetTempFileName();
            File.Copy(SignedDll, tampered, true);
            using (var stream = File.OpenWrite(tampered))
            {
                stream.Position = stream.Length / 2;
                stream.WriteByte(0xCC);
            }

            Assert.Equal(0, VerifyPe(VerifierOption.AllowRevokeUnknown, SignedDll));
            Assert.Equal(0, VerifyPe(VerifierOption.CheckTamper, SignedDll));
            Assert.NotEqual(0, VerifyPe(VerifierOption.CheckTamper, tampered));
            Assert.NotEqual(0, VerifyPe(VerifierOption.CheckTamper, TestCerts.TempFile("MZ unsigned")));
        }

        [WindowsFact("WinVerifyTrust lists the signers")]
        public void GetSigningInfo_ListsTheSignerOfASignedFile()
        {
            Assert.Contains(SigningHelper.GetSigningInfo(SignedDll), info => info.Certificate.Subject.Contains("Microsoft"));
        }

        [WindowsFact("file ACLs and the local Administrators group; setting the owner needs an elevated run")]
        public void RestrictedAcls_RemoveUnprivilegedWriteAccess()
        {
            var file = new FileInfo(TestCerts.TempFile("x"));
            var security = file.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Groups.BuiltinUsersSid, FileSystemRights.Write, AccessControlType.Allow));
            file.SetAccessControl(security);

            Assert.True(new AclChecker().ContainsUnprivilegedWriteAccess(file));
            new FileSystemAcls().SetRestrictedAclsForFile(file.FullName);
            Assert.False(new AclChecker().ContainsUnprivilegedWriteAccess(new FileInfo(file.FullName)));
        }

        [WindowsFact("Windows account names and SIDs")]
        public void LocalAccounts_TranslateAccountNamesToSids()
        {
            Assert.Equal("S-1-5-32-544", LocalAccounts.Groups.BuiltinAdminsSid.Value);
            Assert.Equal(LocalAccounts.Users.LocalSystemSid, LocalAccounts.GetLocalAccountSid(@"NT AUTHORITY\SYSTEM"));
        }

        [WindowsFact("DPAPI")]
        public void SecureByteArray_AndFipsAes_RoundTripThroughDpapi()
        {
            using var secret = new SecureByteArray(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, secret.ToDecryptedBytes().Data);

            var aes = new FipsAes();
            SecureByteArray key = null;
            PinnedArray<byte> iv = null;
            var encrypted = aes.Encrypt(new PinnedArray<byte>(Encoding.UTF8.GetBytes("0123456789abcdef")), ref key, ref iv);
            Assert.Equal("0123456789abcdef", Encoding.UTF8.GetString(aes.Decrypt(encrypted, key, iv).Data));
        }

        [WindowsFact("the key and IV are held with DPAPI")]
        public void SecureFileReader_DecryptsTheFile()
        {
            using var aes = Aes.Create();
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, aes.EncryptCbc(Encoding.UTF8.GetBytes("{\"a\":1}"), aes.IV));
            using var metadata = new SecureFileMetadata("id", path) { EncryptionKey = new SecureByteArray(aes.Key), IV = new SecureByteArray(aes.IV) };
            using var reader = new SecureFileReader();

            Assert.Equal("{\"a\":1}", reader.GetFileReader(metadata).ReadToEnd());
        }

        [WindowsFact("process tokens and integrity levels")]
        public void ProcessSecurityHelper_ReadsThisProcessIntegrityAndIdentity()
        {
            var helper = new ProcessSecurityHelper();
            var level = helper.GetProcessIntegrityLevel(Process.GetCurrentProcess());

            Assert.True(level >= IntegrityLevel.Medium);
            Assert.Equal(level >= IntegrityLevel.High, helper.IsCurrentProcessElevated());
            Assert.Equal(WindowsIdentity.GetCurrent().User, helper.GetWindowsIdentityFromProcessId(Environment.ProcessId).User);
        }
    }
}
