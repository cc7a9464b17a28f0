// Stands in for dtdsel, the kernel minifilter driver of the secure event log (part 014), which is a
// device and is not rebuilt. A plain in-process stand-in: it answers the IOCTLs that 014's
// ControlledFile sends (hand DeviceIoControl to ControlledFile.DriverStandIn) from what it was sent,
// and fails a read of a changed record as the driver does (hand FilterRead to
// ControlledFile.DriverStandInReadFilter). It holds its own RSA key pair (PublicKey is the blob the
// driver's service key holds in its PublicKey value) and, for each log folder, the keys it was sent,
// the log's metadata, its files and their hashes, read and written with 014's own IOCTL structures.
// It appends the records it is handed after checking their signature, as it checks every record read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.SecureEventLog;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SelCrypt.Cryptography;

namespace Dtdsel
{
    public sealed class DtdselDriver : IDisposable
    {
        private const uint UpdateSignature = 0x0A638DB2, SignedUpdateSignature = 0x0038F205;

        // Win32 errors the driver reports; 87 also tells the caller that an IOCTL is unknown.
        private const int ErrorFileNotFound = 2, ErrorAccessDenied = 5, ErrorInvalidData = 13,
            ErrorInvalidParameter = 87, ErrorInsufficientBuffer = 122;

        private const int IvLength = (int)Constants.GcmIvLength, TagLength = TorritixAuthenticatedAesGcm.TagLength;

        private readonly RSA _rsa = RSA.Create(2048);
        private readonly Dictionary<string, Log> _logs = new Dictionary<string, Log>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        private sealed class Log
        {
            public byte[] CommunicationsKey, MetadataKey;
            public GetLogMetadata Metadata;
            public readonly Dictionary<string, DateTime> Added = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        }

        public DtdselDriver()
        {
            var key = _rsa.ExportParameters(false);
            PublicKey = new BcryptRsaKey { Magic = CngKeyNative.BCRYPT_RSAPUBLIC_MAGIC, BitLength = (uint)_rsa.KeySize, PublicExponent = key.Exponent, Modulus = key.Modulus }.GetBytes();
        }

        /// <summary>
        /// The driver's public key as a CNG RSA public key blob.
        /// </summary>
        public byte[] PublicKey { get; }

        /// <summary>
        /// DeviceIoControl on the handle of the file at fileName: false, with the Win32 error set,
        /// when the driver refuses the call.
        /// </summary>
        public bool DeviceIoControl(string fileName, uint code, IntPtr inBuffer, uint inSize, IntPtr outBuffer, uint outSize, out uint bytesReturned)
        {
            bytesReturned = 0;
            var input = new byte[inSize];
            if (inSize > 0)
            {
                Marshal.Copy(inBuffer, input, 0, (int)inSize);
            }
            byte[] output = null;
            int error;
            lock (_lock)
            {
                try
                {
                    error = Handle(fileName, code, input, ref output);
                }
                catch (CryptographicException)
                {
                    error = ErrorAccessDenied;
                }
            }
            if (error == 0 && output != null)
            {
                error = output.Length > outSize ? ErrorInsufficientBuffer : 0;
                if (error == 0)
                {
                    Marshal.Copy(output, 0, outBuffer, output.Length);
                    bytesReturned = (uint)output.Length;
                }
            }
            Marshal.SetLastPInvokeError(error);
            return error == 0;
        }

        /// <summary>
        /// The stream a log file is read through: a read that takes in a whole record which fails
        /// its signature check throws IOException with the driver's HRESULT
        /// (SecureEventLogConstants.CorruptedFileHResult) and leaves the position where it was.
        /// </summary>
        public Stream FilterRead(string fileName, Stream stream)
        {
            return new CheckedStream(this, fileName, stream);
        }

        private int Handle(string fileName, uint code, byte[] input, ref byte[] output)
        {
            var file = Find(fileName, out var log);
            if (log == null && code != IoctlCodes.KeyExchange)
            {
                return ErrorFileNotFound;
            }
            // A log whose metadata was never set has no files.
            if (log?.Metadata == null && code is not (IoctlCodes.KeyExchange or IoctlCodes.SetMetadataKey or IoctlCodes.SetLogMetadataEx))
            {
                return ErrorFileNotFound;
            }
            var name = Path.GetFileNameWithoutExtension(fileName);
            switch (code)
            {
                case IoctlCodes.KeyExchange:
                    log ??= _logs[Path.GetDirectoryName(fileName)] = new Log();
                    log.CommunicationsKey = KeyExchange.FromBytes(_rsa.Decrypt(input, RSAEncryptionPadding.OaepSHA256))?.Key;
                    return 0;
                case IoctlCodes.SetMetadataKey:
                    log.MetadataKey = SetMetadataKey.FromBytes(Decrypt(log.CommunicationsKey, input))?.Key;
                    return 0;
                case IoctlCodes.SetLogMetadataEx:
                    var set = SetLogMetadata.FromBytes(Decrypt(log.MetadataKey, input));
                    if (set.SigningPublicKeyBlob == null)
                    {
                        return ErrorInvalidData;
                    }
                    log.Metadata = new GetLogMetadata
                    {
                        ContentVersion = set.ContentVersion, RecordLength = set.RecordLength, HashAlgorithm = set.HashAlgorithm, HashLength = set.HashLength,
                        RetentionPeriodInDays = set.RetentionPeriodInDays, SigningKeyAlgorithm = set.SigningKeyAlgorithm, SigningPublicKeyBlob = set.SigningPublicKeyBlob
                    };
                    log.Added.Clear();
                    return 0;
                case IoctlCodes.GetLogMetadataEx:
                    output = Encrypt(log.MetadataKey, log.Metadata.GetBytes());
                    return 0;
                case IoctlCodes.UpdateLogMetadata:
                    // UpdateLogMetadata.FromBytes reads only the unsigned layout; the signed one
                    // adds the signing key after the same two values.
                    var update = Decrypt(log.MetadataKey, input);
                    var signature = BitConverter.ToUInt32(update, 0);
                    if (signature != UpdateSignature && signature != SignedUpdateSignature)
                    {
                        return ErrorInvalidData;
                    }
                    log.Metadata.ContentVersion = BitConverter.ToUInt32(update, 4);
                    log.Metadata.RetentionPeriodInDays = BitConverter.ToUInt32(update, 8);
                    if (signature == SignedUpdateSignature)
                    {
                        log.Metadata.SigningKeyAlgorithm = (DtdselAlgorithm)BitConverter.ToUInt32(update, 12);
                        log.Metadata.SigningPublicKeyBlob = new BcryptRsaKey();
                        log.Metadata.SigningPublicKeyBlob.SetBlob(update, BitConverter.ToInt32(update, 20), BitConverter.ToInt32(update, 16));
                    }
                    return 0;
                case IoctlCodes.SetLogFileData:
                    if (file == null)
                    {
                        var info = LogFileInfo.FromBytes(input);
                        log.Metadata.LogFiles.Add(new MetadataLogFileInfo(name, info.CurrentHash, info.InitialHash));
                        log.Added[name] = DateTime.Now;
                    }
                    return 0;
                case IoctlCodes.GetLogFileData:
                    if (file == null)
                    {
                        return ErrorFileNotFound;
                    }
                    output = new LogFileInfo(log.Metadata.RecordLength, file.CurrentHash, file.InitialHash).GetBytes();
                    return 0;
                case IoctlCodes.WriteEventEntry:
                    if (file == null)
                    {
                        return ErrorFileNotFound;
                    }
                    var hash = CheckRecord(log, file, new FileInfo(fileName).Length, input);
                    if (hash == null)
                    {
                        return ErrorInvalidData;
                    }
                    using (var stream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                    {
                        stream.Write(input, 0, input.Length);
                    }
                    log.Metadata.LogFiles[log.Metadata.LogFiles.IndexOf(file)] = new MetadataLogFileInfo(name, hash, file.InitialHash);
                    return 0;
                case IoctlCodes.EvaluateLogFileRetention:
                    if (file == null)
                    {
                        return ErrorFileNotFound;
                    }
                    if (log.Metadata.RetentionPeriodInDays > 0 && log.Added[name].AddDays(log.Metadata.RetentionPeriodInDays) < DateTime.Now)
                    {
                        File.Delete(fileName);
                        log.Metadata.LogFiles.Remove(file);
                    }
                    return 0;
                default:
                    return ErrorInvalidParameter;
            }
        }

        /// <summary>
        /// The record's hash (SecuredSerializer.GetHashedData over the file's initial hash, the
        /// record's offset and its signed part), when its RSA-PSS signature (the last
        /// modulus-length bytes) verifies under the log's signing key; otherwise null.
        /// </summary>
        private static byte[] CheckRecord(Log log, MetadataLogFileInfo file, long offset, byte[] record)
        {
            var key = log.Metadata.SigningPublicKeyBlob;
            var signed = record.Length - key.Modulus.Length;
            if (record.Length != log.Metadata.RecordLength || signed <= 0)
            {
                return null;
            }
            var hash = new SecuredSerializer(1).GetHashedData(record[..signed], file.InitialHash, BitConverter.GetBytes(offset));
            return key.VerifyHash(hash, record[signed..], HashAlgorithmName.SHA256, RSASignaturePadding.Pss) ? hash : null;
        }

        private bool CheckRead(string fileName, long start, byte[] data)
        {
            lock (_lock)
            {
                var file = Find(fileName, out var log);
                if (file == null || log.Metadata.RecordLength == 0)
                {
                    return true;
                }
                long length = log.Metadata.RecordLength;
                for (var offset = (start + length - 1) / length * length; offset + length <= start + data.Length; offset += length)
                {
                    var record = data.AsSpan((int)(offset - start), (int)length).ToArray();
                    if (CheckRecord(log, file, offset, record) == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private MetadataLogFileInfo Find(string fileName, out Log log)
        {
            _logs.TryGetValue(Path.GetDirectoryName(fileName), out log);
            var name = Path.GetFileNameWithoutExtension(fileName);
            return log?.Metadata?.LogFiles.Find(f => f.FileInfoFilename.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// AES-GCM framing of the encrypted IOCTLs: IV (12 bytes), cipher text, tag (16 bytes).
        /// </summary>
        private static byte[] Encrypt(byte[] key, byte[] plainText)
        {
            var iv = RandomNumberGenerator.GetBytes(IvLength);
            var (cipherText, tag) = new TorritixAuthenticatedAesGcm().Encrypt(key ?? throw new CryptographicException("No key was exchanged"), iv, plainText);
            return [.. iv, .. cipherText, .. tag];
        }

        private static byte[] Decrypt(byte[] key, byte[] framed)
        {
            if (key == null || framed.Length < IvLength + TagLength)
            {
                throw new CryptographicException("No key was exchanged");
            }
            return new TorritixAuthenticatedAesGcm().Decrypt(key, framed[..IvLength], framed[IvLength..^TagLength], framed[^TagLength..]);
        }

        public void Dispose()
        {
            _rsa.Dispose();
        }

        private sealed class CheckedStream : Stream
        {
            private readonly DtdselDriver _driver;
            private readonly string _fileName;
            private readonly Stream _inner;

            public CheckedStream(DtdselDriver driver, string fileName, Stream inner)
            {
                _driver = driver;
                _fileName = fileName;
                _inner = inner;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                var start = _inner.Position;
                var read = _inner.Read(buffer, offset, count);
                if (!_driver.CheckRead(_fileName, start, buffer.AsSpan(offset, read).ToArray()))
                {
                    _inner.Position = start;
                    throw new IOException("Data error (cyclic redundancy check).", SecureEventLogConstants.CorruptedFileHResult);
                }
                return read;
            }

            public override bool CanRead => true;
            public override bool CanSeek => _inner.CanSeek;
            public override bool CanWrite => false;
            public override long Length => _inner.Length;
            public override long Position { get => _inner.Position; set => _inner.Position = value; }
            public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);
            public override void Flush() { }
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _inner.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
