// Stands in for dtdsel, the kernel minifilter driver of the secure event log (part 014), which is a
// device and is not rebuilt. A plain in-process stand-in: it answers the IOCTLs that 014's
// ControlledFile sends (hand DeviceIoControl to ControlledFile.DriverStandIn) from what it was sent,
// and fails a read of a changed record as the driver does (hand FilterRead to
// ControlledFile.DriverStandInReadFilter). It holds its own RSA key pair (PublicKey is the blob the
// driver's service key holds in its PublicKey value) and, for each log folder, the key it was sent,
// the log's metadata, its files and their hashes. It appends the records it is handed after checking
// their signature, as it checks every record read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Dtdsel
{
    public sealed class DtdselDriver : IDisposable
    {
        private const uint KeyExchange = 0x8079A193, SetMetadataKey = 0x8079A197, SetLogMetadataEx = 0x8079A1AF,
            GetLogMetadataEx = 0x807961AB, UpdateLogMetadata = 0x8079A1B3, GetLogFileData = 0x80796320,
            SetLogFileData = 0x8079A1A3, WriteEventEntry = 0x8079A1A7, EvaluateLogFileRetention = 0x8079A1B7;

        private const uint SetMetadataSignature = 0xF29758BA, GetMetadataSignature = 0xD869FD8E,
            UpdateSignature = 0x0A638DB2, SignedUpdateSignature = 0x0038F205, RsaPublicMagic = 0x31415352;

        // Win32 errors the driver reports; 87 also tells the caller that an IOCTL is unknown.
        private const int ErrorFileNotFound = 2, ErrorAccessDenied = 5, ErrorInvalidData = 13,
            ErrorInvalidParameter = 87, ErrorInsufficientBuffer = 122;

        /// <summary>HRESULT of a read that fails its check (ERROR_DATA_CHECKSUM_ERROR).</summary>
        public const int DataChecksumErrorHResult = unchecked((int)0x8007027A);

        private const int IvLength = 12, TagLength = 16;

        private readonly RSA _rsa = RSA.Create(2048);
        private readonly Dictionary<string, Log> _logs = new Dictionary<string, Log>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        private sealed class Log
        {
            public byte[] CommunicationsKey, MetadataKey, SigningKeyBlob = Array.Empty<byte>();
            public uint ContentVersion, RecordLength, HashAlgorithm, HashLength, RetentionPeriodInDays, SigningKeyAlgorithm;
            public readonly List<LogFile> Files = new List<LogFile>();
        }

        private sealed class LogFile
        {
            public string Name;
            public byte[] InitialHash, CurrentHash;
            public DateTime Added;
        }

        public DtdselDriver()
        {
            var key = _rsa.ExportParameters(false);
            PublicKey = new byte[24 + key.Exponent.Length + key.Modulus.Length];
            Put(PublicKey, 0, RsaPublicMagic, (uint)_rsa.KeySize, (uint)key.Exponent.Length, (uint)key.Modulus.Length, 0, 0);
            key.Exponent.CopyTo(PublicKey, 24);
            key.Modulus.CopyTo(PublicKey, 24 + key.Exponent.Length);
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
        /// its signature check throws IOException with DataChecksumErrorHResult and leaves the
        /// position where it was.
        /// </summary>
        public Stream FilterRead(string fileName, Stream stream)
        {
            return new CheckedStream(this, fileName, stream);
        }

        private int Handle(string fileName, uint code, byte[] input, ref byte[] output)
        {
            var file = Find(fileName, out var log);
            if (log == null && code != KeyExchange)
            {
                return ErrorFileNotFound;
            }
            switch (code)
            {
                case KeyExchange:
                    log ??= _logs[Path.GetDirectoryName(fileName)] = new Log();
                    log.CommunicationsKey = KeyOf(_rsa.Decrypt(input, RSAEncryptionPadding.OaepSHA256));
                    return 0;
                case SetMetadataKey:
                    log.MetadataKey = KeyOf(Decrypt(log.CommunicationsKey, input));
                    return 0;
                case SetLogMetadataEx:
                    var metadata = Decrypt(log.MetadataKey, input);
                    if (U(metadata, 0) != SetMetadataSignature)
                    {
                        return ErrorInvalidData;
                    }
                    log.ContentVersion = U(metadata, 4);
                    log.RecordLength = U(metadata, 8);
                    log.HashAlgorithm = U(metadata, 12);
                    log.HashLength = U(metadata, 16);
                    log.RetentionPeriodInDays = U(metadata, 20);
                    log.SigningKeyAlgorithm = U(metadata, 24);
                    log.SigningKeyBlob = Slice(metadata, U(metadata, 32), U(metadata, 28));
                    log.Files.Clear();
                    return 0;
                case GetLogMetadataEx:
                    output = Encrypt(log.MetadataKey, MetadataBytes(log));
                    return 0;
                case UpdateLogMetadata:
                    var update = Decrypt(log.MetadataKey, input);
                    if (U(update, 0) != UpdateSignature && U(update, 0) != SignedUpdateSignature)
                    {
                        return ErrorInvalidData;
                    }
                    log.ContentVersion = U(update, 4);
                    log.RetentionPeriodInDays = U(update, 8);
                    if (U(update, 0) == SignedUpdateSignature)
                    {
                        log.SigningKeyAlgorithm = U(update, 12);
                        log.SigningKeyBlob = Slice(update, U(update, 20), U(update, 16));
                    }
                    return 0;
                case SetLogFileData:
                    if (file == null)
                    {
                        var hashLength = U(input, 4);
                        log.Files.Add(new LogFile { Name = Path.GetFileNameWithoutExtension(fileName), CurrentHash = Slice(input, U(input, 8), hashLength), InitialHash = Slice(input, U(input, 12), hashLength), Added = DateTime.Now });
                    }
                    return 0;
                case GetLogFileData:
                    if (file == null)
                    {
                        return ErrorFileNotFound;
                    }
                    output = new byte[16 + 2 * file.CurrentHash.Length];
                    Put(output, 0, log.RecordLength, (uint)file.CurrentHash.Length, 16, 16 + (uint)file.CurrentHash.Length);
                    file.CurrentHash.CopyTo(output, 16);
                    file.InitialHash.CopyTo(output, 16 + file.CurrentHash.Length);
                    return 0;
                case WriteEventEntry:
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
                    file.CurrentHash = hash;
                    return 0;
                case EvaluateLogFileRetention:
                    if (file == null)
                    {
                        return ErrorFileNotFound;
                    }
                    if (log.RetentionPeriodInDays > 0 && file.Added.AddDays(log.RetentionPeriodInDays) < DateTime.Now)
                    {
                        File.Delete(fileName);
                        log.Files.Remove(file);
                    }
                    return 0;
                default:
                    return ErrorInvalidParameter;
            }
        }

        /// <summary>
        /// The record's hash, SHA-256 over the file's initial hash, the record's offset and its
        /// signed part, when its RSA-PSS signature (the last modulus-length bytes) verifies under
        /// the log's signing key; otherwise null.
        /// </summary>
        private static byte[] CheckRecord(Log log, LogFile file, long offset, byte[] record)
        {
            using (var key = RSA.Create())
            {
                var cbExponent = (int)U(log.SigningKeyBlob, 8);
                var cbModulus = (int)U(log.SigningKeyBlob, 12);
                key.ImportParameters(new RSAParameters
                {
                    Exponent = Slice(log.SigningKeyBlob, 24, (uint)cbExponent),
                    Modulus = Slice(log.SigningKeyBlob, 24 + (uint)cbExponent, (uint)cbModulus)
                });
                if (record.Length != log.RecordLength || record.Length <= cbModulus)
                {
                    return null;
                }
                var signed = record.Length - cbModulus;
                var hash = SHA256.HashData(file.InitialHash.Concat(BitConverter.GetBytes(offset)).Concat(record.Take(signed)).ToArray());
                return key.VerifyHash(hash, record.AsSpan(signed).ToArray(), HashAlgorithmName.SHA256, RSASignaturePadding.Pss) ? hash : null;
            }
        }

        private bool CheckRead(string fileName, long start, byte[] data)
        {
            lock (_lock)
            {
                var file = Find(fileName, out var log);
                if (file == null || log.RecordLength == 0)
                {
                    return true;
                }
                long length = log.RecordLength;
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

        private LogFile Find(string fileName, out Log log)
        {
            _logs.TryGetValue(Path.GetDirectoryName(fileName), out log);
            var name = Path.GetFileNameWithoutExtension(fileName);
            return log?.Files.Find(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The GetLogMetadataEx layout: a 48-byte header, the signing key blob, then one entry for
        /// each file (name in UTF-16, current hash, initial hash); the current file is the last.
        /// </summary>
        private static byte[] MetadataBytes(Log log)
        {
            var entries = log.Files.Select(f =>
            {
                var name = Encoding.Unicode.GetBytes(f.Name);
                var entry = new byte[16 + name.Length + 2 * f.CurrentHash.Length];
                Put(entry, 0, (uint)name.Length, 16, 16 + (uint)name.Length, 16 + (uint)(name.Length + f.CurrentHash.Length));
                name.CopyTo(entry, 16);
                f.CurrentHash.CopyTo(entry, 16 + name.Length);
                f.InitialHash.CopyTo(entry, 16 + name.Length + f.CurrentHash.Length);
                return entry;
            }).ToList();
            var filesOffset = 48 + log.SigningKeyBlob.Length;
            var currentOffset = filesOffset + entries.Take(entries.Count - 1).Sum(e => e.Length);
            var data = new byte[filesOffset + entries.Sum(e => e.Length)];
            Put(data, 0, GetMetadataSignature, log.ContentVersion, log.RecordLength, log.SigningKeyAlgorithm, log.HashAlgorithm, log.HashLength,
                log.RetentionPeriodInDays, (uint)filesOffset, (uint)(data.Length - filesOffset), (uint)currentOffset, (uint)log.SigningKeyBlob.Length, 48);
            log.SigningKeyBlob.CopyTo(data, 48);
            entries.SelectMany(e => e).ToArray().CopyTo(data, filesOffset);
            return data;
        }

        /// <summary>
        /// The key of a key exchange or metadata key: its length at 12, the key from 16.
        /// </summary>
        private static byte[] KeyOf(byte[] keyStructure)
        {
            return Slice(keyStructure, 16, U(keyStructure, 12));
        }

        /// <summary>
        /// AES-GCM framing of the encrypted IOCTLs: IV (12 bytes), cipher text, tag (16 bytes).
        /// </summary>
        private static byte[] Encrypt(byte[] key, byte[] plainText)
        {
            if (key == null)
            {
                throw new CryptographicException("No key was exchanged");
            }
            var framed = new byte[IvLength + plainText.Length + TagLength];
            RandomNumberGenerator.Fill(framed.AsSpan(0, IvLength));
            using (var aes = new AesGcm(key, TagLength))
            {
                aes.Encrypt(framed.AsSpan(0, IvLength), plainText, framed.AsSpan(IvLength, plainText.Length), framed.AsSpan(IvLength + plainText.Length));
            }
            return framed;
        }

        private static byte[] Decrypt(byte[] key, byte[] framed)
        {
            if (key == null || framed.Length < IvLength + TagLength)
            {
                throw new CryptographicException("No key was exchanged");
            }
            var plainText = new byte[framed.Length - IvLength - TagLength];
            using (var aes = new AesGcm(key, TagLength))
            {
                aes.Decrypt(framed.AsSpan(0, IvLength), framed.AsSpan(IvLength, plainText.Length), framed.AsSpan(framed.Length - TagLength), plainText);
            }
            return plainText;
        }

        private static uint U(byte[] data, int offset) => BitConverter.ToUInt32(data, offset);

        private static byte[] Slice(byte[] data, uint offset, uint length) => data.AsSpan((int)offset, (int)length).ToArray();

        private static void Put(byte[] data, int offset, params uint[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                BitConverter.GetBytes(values[i]).CopyTo(data, offset + 4 * i);
            }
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
                    throw new IOException("Data error (cyclic redundancy check).", DataChecksumErrorHResult);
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
