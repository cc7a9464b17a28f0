/*
 * Manages a per-log metadata file on disk and mirrors its contents into the secure event log
 * driver. Open builds the file path and runs path-integrity checks on the folder and, for Open and
 * CreateNew, on the file. It then loads or creates the per-log AES key in secure storage and gives
 * the driver a communications key and the metadata key. After that it either pushes the configured
 * properties (create) or pulls the driver's metadata and updates it when needed. Every driver call
 * after the metadata key is set goes through the encrypting Ioctl wrapper, which frames buffers as
 * IV, ciphertext and tag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using Torritix.TrustedDevice.SelCrypt.Cryptography;

namespace Torritix.TrustedDevice.SecureEventLog
{
    public class MetadataFile : ControlledFile, IMetadataFile
    {
        internal DriverSecrets Secrets {
            get {
                return _secrets;
            }
        }
        public uint ContentVersion {
            get {
                return _contentVersion;
            }
        }
        public uint RecordLength {
            get {
                return _recordLength;
            }
        }
        public DtdselAlgorithm SigningAlgorithm {
            get {
                return _signingAlgorithm;
            }
        }
        public DtdselHash HashAlgorithm {
            get {
                return _hashAlgorithm;
            }
        }
        /// <summary>
        /// Key size comes from the RSA modulus, e.g. a 2048-bit key has a 256-byte modulus and
        /// yields 256; it stays zero until SetProperties supplies a signingkey.
        /// </summary>
        public int SigningKeyLengthInBytes {
            get {
                if ( null == _signingKey ) {
                    return 0;
                }
                return _signingKey.Modulus.Length;
            }
        }
        public uint RetentionPeriodInDays { get { return _retentionPeriodInDays; } }
        public ObservableCollection<IMetadataLogFileInfo> Logs { get { return _logFileInfos; } }
        /// <summary>
        /// Only Sha256 maps to a length (32 bytes, the SHA-256 digest size); any other hash setting
        /// reports 0, and this is the value a create-mode Open sends to the driver.
        /// </summary>
        public uint HashLength {
            get {
                uint hashLen = 0;
                if(_hashAlgorithm == DtdselHash.Sha256) {
                    hashLen = 32;
                }
                return hashLen;
            }
        }
        public BcryptRsaKey BcryptRsaSigningKey { get { return _signingKey; } }

        private DriverSecrets _secrets;
        /// <summary>
        /// Filled from the driver by Open and Refresh; observers of the ObservableCollection are
        /// notified on each Add and Clear.
        /// </summary>
        private readonly ObservableCollection<IMetadataLogFileInfo> _logFileInfos;
        private readonly IPathIntegrityImplementationObject _pathIntegrityImplementationObject;

        private uint _contentVersion;
        private uint _recordLength;
        private DtdselAlgorithm _signingAlgorithm;
        private DtdselHash _hashAlgorithm;
        private BcryptRsaKey _signingKey;

        /// <summary>
        /// Driver error code taken as the sign of an older driver without the extended IOCTLs;
        /// callers that see it retry with the legacy request or ignore the failure instead of
        /// rethrowing.
        /// </summary>
        private const int DetectLegacyIoctlError = 87;

        private uint _retentionPeriodInDays;

        /// <summary>
        /// Set during Open before the first encrypted Ioctl; the Ioctl wrapper reads its IvLength
        /// and Key, so Refresh, Ioctl and the metadata helpers depend on Open having reached that
        /// point.
        /// </summary>
        private SetMetadataKey _metadataKey;

        /// <summary>
        /// Key under which GetSecrets looks up and saves this log's secrets in secure storage.
        /// </summary>
        private string _logName;

        public MetadataFile() {
            _logFileInfos = new ObservableCollection<IMetadataLogFileInfo>();
            _pathIntegrityImplementationObject = new Torritix.TrustedDevice.Common.PathIntegrityControl.PathIntegrityImplementationObject();
        }

        /// <summary>
        /// Tries the extended request first and falls back to the legacy request and legacy parser
        /// only when the driver fails with the legacy-detection code; any other failure is logged
        /// and rethrown. The context word only shapes log messages. The 32 KB buffer is the
        /// plaintext capacity; Ioctl enlarges it for IV and tag.
        /// </summary>
        private GetLogMetadata RetrieveLogMetadata(string context)
        {
            byte[] outputBuffer = new byte[32768];
            GetLogMetadata getMetadata = null;
            try
            {
                Ioctl(IoctlCodes.GetLogMetadataEx, null, outputBuffer);
                getMetadata = GetLogMetadata.FromBytes(outputBuffer);
            }
            catch (SecureEventLogIOCTLException x)
            {
                if (x.OpenError != DetectLegacyIoctlError)
                {
                    _manager.LogHelper?.LogException($"Could not {context} retention period metadata", x);
                    throw;
                }

                _manager.LogHelper?.LogInfo($"Cannot {context} retention period metadata, retry metadata {context} using legacy IOCTL");
                try
                {
                    Ioctl(IoctlCodes.GetLogMetadata, null, outputBuffer);
                    getMetadata = GetLogMetadata.FromLegacyBytes(outputBuffer);
                    _manager.LogHelper?.LogInfo($"Metadata {context} success using legacy IOCTL!");
                }
                catch (SecureEventLogIOCTLException legacy)
                {
                    _manager.LogHelper?.LogException($"Could not {context} metadata using legacy IOCTL, give up", legacy);
                    throw;
                }
            }

            return getMetadata;
        }

        /// <summary>
        /// Uses the same extended-then-legacy fallback as RetrieveLogMetadata, sending the legacy
        /// byte layout of the same SetLogMetadata on the retry.
        /// </summary>
        private void PersistLogMetadata(SetLogMetadata setMetadata)
        {
            try
            {
                Ioctl(IoctlCodes.SetLogMetadataEx, setMetadata.GetBytes(), null);
            }
            catch (SecureEventLogIOCTLException x)
            {
                if (x.OpenError != DetectLegacyIoctlError)
                {
                    _manager.LogHelper?.LogException($"Could not set retention period metadata", x);
                    throw;
                }

                _manager.LogHelper?.LogInfo($"Cannot set retention period metadata, retry metadata set using legacy IOCTL");

                try
                {
                    Ioctl(IoctlCodes.SetLogMetadata, setMetadata.GetLegacyBytes(), null);
                    _manager.LogHelper?.LogInfo($"Metadata set success using legacy IOCTL!");
                }
                catch (SecureEventLogIOCTLException legacy)
                {
                    _manager.LogHelper?.LogException("Could not set metadata using legacy IOCTL, give up", legacy);
                    throw;
                }
            }
        }

        /// <summary>
        /// The default open is read-only against an existing file.
        /// </summary>
        public override void Open(string logName) {
            Open(logName, FileMode.Open, FileAccess.Read);
        }

        public override void Open(string logName, FileMode mode, FileAccess access) {
            _mode = mode;
            _access = access;

            // save the log name, in case a new log has been created without this instance providing the logname.
            _logName = logName;

            // The path is EventFolderHeirarchy, then logName, then MetadataFileName, so a log
            // named Audit keeps its metadata file in an Audit subfolder of the event folder.
            _filename = Path.Combine(_manager.EventFolderHeirarchy, logName, _manager.MetadataFileName);

            IPathIntegrityImplementation pathIntegrityImplementation = _pathIntegrityImplementationObject.GetPathIntegrityImplementationObject(_manager.LogHelper);

            //If event metadata folder does not exist, ensure its created with the necessary ACLS
            if ( !Directory.Exists(Path.Combine(_manager.EventFolderHeirarchy, logName)))
            {
                // The folder is created through the path-integrity implementation so it gets the
                // required ACLs; a null result becomes a tamper exception, and both catch branches
                // only log before rethrowing.
                try
                {
                    if (null == pathIntegrityImplementation.CreateDirectoryWithDesiredAcls(Path.Combine(_manager.EventFolderHeirarchy, logName)))
                    {
                        throw new SecureEventLogTamperException($"Failed to create metadata folder {Path.Combine(_manager.EventFolderHeirarchy, logName)} with desired access controls and/or symlink validation");
                    }
                }
                catch (SecureEventLogTamperException ex)
                {
                    _manager.LogHelper?.LogException($"Not able to create metadata folder", ex);
                    throw;
                }
                catch (Exception ex)
                {
                    _manager.LogHelper?.LogException($"Not able to create metadata folder", ex);
                    throw;
                }
                
            }

            // CreateNew is opened as Create, so an existing metadata file is truncated instead of
            // raising an IOException, and other handles may only read it while this stream is
            // open; a secret left over from an earlier log is caught later by GetSecrets.
            if (FileMode.CreateNew == mode) {
                _fileStream = File.Open(_filename, FileMode.Create, access, FileShare.Read);
            }
            else {
                _fileStream = File.Open(_filename, mode, access, FileShare.ReadWrite);
            }

            // The integrity check runs after the stream exists, so for CreateNew it validates the
            // file just created; Create and OpenOrCreate skip it.
            if (FileMode.Open == mode || FileMode.CreateNew == mode)
            {
                try
                {
                    if (!pathIntegrityImplementation.ValidateCorrectPathIntegrity(_filename))
                    {
                        throw new SecureEventLogTamperException($"File {_filename} symlink/access control is not valid");
                    }
                }
                catch(SecureEventLogTamperException ex)
                {
                    _manager.LogHelper?.LogException($"Not able to create metadata file", ex);
                    throw;
                }
                catch(Exception ex)
                {
                    _manager.LogHelper?.LogException($"Not able to create metadata file", ex);
                    throw;
                }
            }
                

            // GetSecrets must come before SetCommunicationsKey and the metadata key, because both
            // send _secrets.Key to the driver.
            GetSecrets(mode);
            if ( null != _secrets ) {
                SetCommunicationsKey();

                // The per-log AES-256-GCM key from secure storage also serves as the metadata key;
                // it is assigned before the SetMetadataKey call because Ioctl frames that very
                // request with _metadataKey.
                _metadataKey = new SetMetadataKey() {
                    Algorithm = DtdselAlgorithm.Aes,
                    Mode = DtdselMode.GCM,
                    IvLength = DriverInterface.Constants.GcmIvLength,
                    KeyLength = DriverInterface.Constants.AesKeyLength256,
                    Key = _secrets.Key
                };

                try {
                    Ioctl(IoctlCodes.SetMetadataKey, _metadataKey.GetBytes(), null);

                    // if we are creating a new metadata file we need to push the content of the file into the driver
                    // otherwise we are opening an existing metadata file and we need to pull the data from the driver.
                    if (FileMode.CreateNew == mode || FileMode.Create == mode) {
                        // The create path pushes every configured property, so SetProperties must
                        // have supplied a signing key first, or GetPublic is called on a null key.
                        var setMetadata = new SetLogMetadata() {
                            ContentVersion = ContentVersion,
                            HashAlgorithm = HashAlgorithm,
                            HashLength = HashLength,
                            RetentionPeriodInDays = RetentionPeriodInDays,
                            RecordLength = RecordLength,
                            SigningKeyAlgorithm = SigningAlgorithm,
                            SigningPublicKeyBlob = _signingKey.GetPublic()
                        };

                        PersistLogMetadata(setMetadata);
                    }
                    else {
                        var getMetadata = RetrieveLogMetadata("read");

                        // if the driver did not return anything then this is not an error condition and we handle it.
                        if( null != getMetadata ) {

                            // check to see if the public keys differ. If there is no key info it is legacy data and that's OK.
                            var driverPublicKeyBlob = getMetadata.SigningPublicKeyBlob?.GetPublic();
                            var currentPublicKeyBlob = _signingKey?.GetPublic();
                            var driverPublicKeyBytes = driverPublicKeyBlob?.GetBytes();
                            var currentPublicKeyBytes = currentPublicKeyBlob?.GetBytes();
                            // Keys count as different only when both sides have a key and their
                            // bytes differ; a driver without key info or an instance without a
                            // signing key never triggers a key update.
                            var publicKeysDiffer = driverPublicKeyBytes != null
                                && currentPublicKeyBytes != null
                                && !driverPublicKeyBytes.SequenceEqual(currentPublicKeyBytes);
                            // if we are upgrading we need to persist some information needed by the driver like algorithms
                            if ((getMetadata.ContentVersion < ContentVersion || getMetadata.RetentionPeriodInDays != RetentionPeriodInDays) || publicKeysDiffer) {
                                // An update is sent when the driver holds an older content
                                // version, a different retention period or a different public key,
                                // and the public key goes along only when it differs. Example:
                                // driver version 1, instance version 2, equal retention and keys
                                // gives an update carrying version 2 and a null key.
                                var setMetadata = new UpdateLogMetadata() {
                                    ContentVersion = ContentVersion,
                                    RetentionPeriodInDays = RetentionPeriodInDays,
                                    SigningKeyAlgorithm = SigningAlgorithm,
                                    SigningPublicKeyBlob = publicKeysDiffer ? _signingKey.GetPublic() : null
                                };
                                try {
                                    Ioctl(IoctlCodes.UpdateLogMetadata, setMetadata.GetBytes(), null);
                                    // The accepted values are copied into getMetadata so the
                                    // fields read below reflect what the driver now holds.
                                    getMetadata.ContentVersion = ContentVersion;
                                    getMetadata.RetentionPeriodInDays = RetentionPeriodInDays;
                                }
                                catch (SecureEventLogIOCTLException retentionEx) {
                                    // A legacy driver rejects the update and the error is
                                    // swallowed, leaving getMetadata with the driver's old values;
                                    // in the example above this instance then ends up with version
                                    // 1.
                                    if (retentionEx.OpenError == DetectLegacyIoctlError) {
                                        _manager.LogHelper?.LogInfo($"Ignore metadata update exception for legacy driver detection");
                                    }
                                    else {
                                        _manager.LogHelper?.LogException("Could not update metadata", retentionEx);
                                        throw;
                                    }
                                }
                            }

                            // Driver values overwrite those set through SetProperties, so after an
                            // open of an existing file the properties describe the driver's view.
                            _contentVersion = getMetadata.ContentVersion;
                            _signingAlgorithm = getMetadata.SigningKeyAlgorithm;
                            _hashAlgorithm = getMetadata.HashAlgorithm;
                            _recordLength = getMetadata.RecordLength;
                            _retentionPeriodInDays = getMetadata.RetentionPeriodInDays;

                            // Entries are appended to whatever the collection already holds.
                            foreach( var l in getMetadata.LogFiles ) {
                                _logFileInfos.Add(l);
                            }
                        }
                    }
                }
                catch (SecureEventLogIOCTLException x) {
                    _manager.LogHelper?.LogException("Could not open metadata", x);
                    throw;
                }
                catch (Exception x) {
                    _manager.LogHelper?.LogException("Could not open metadata", x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Merges the driver's log list into Logs. With cleanRefreshFromDriver the list is rebuilt
        /// from scratch; otherwise only entries whose ToString text matches none already held are
        /// appended, so entries the driver no longer reports stay until a clean refresh. The
        /// request goes through the encrypted Ioctl.
        /// </summary>
        public void Refresh(bool cleanRefreshFromDriver)
        {

            if (cleanRefreshFromDriver)
                _logFileInfos.Clear();          //Every refresh job no need to clear all records. if the logs are modified / deleted then clear old records.

            var getMetadata = RetrieveLogMetadata("refresh");

            // if the driver did not return anything then this is not an error condition and we handle it.
            if (null != getMetadata)
            {
                foreach (var l in getMetadata.LogFiles)
                {
                    bool recordFound = false;
                    foreach (var l1 in _logFileInfos)
                    {
                        // Identity is the ToString text; the inner loop keeps scanning after a
                        // match, so each driver entry costs a full pass over the list.
                        if (l1.ToString().Equals(l.ToString()))
                            recordFound = true;
                    }

                    if (!recordFound)
                        _logFileInfos.Add(l);

                }
            }
        }

        /// <summary>
        /// Encrypting wrapper over the base ControlledFile Ioctl, with each buffer framed as IV,
        /// then AES-GCM ciphertext, then tag. Example: a 100-byte input becomes a buffer of 100 +
        /// IvLength + TagLength bytes with a fresh IV in front. The output buffer is enlarged by
        /// the same amount so the driver has room for its own frame.
        /// </summary>
        public void Ioctl(uint code, byte[] inputBuffer, byte[] outputBuffer) {

            byte[] encryptedInputBuffer = null;
            byte[] encryptedOutputBuffer = null;

            if( null != inputBuffer ) {
                encryptedInputBuffer = new byte[inputBuffer.Length + _metadataKey.IvLength + TorritixAuthenticatedAesGcm.TagLength];
            }

            if( null != outputBuffer ) {
                encryptedOutputBuffer = new byte[outputBuffer.Length + _metadataKey.IvLength + TorritixAuthenticatedAesGcm.TagLength];
            }

            var outputLength = 0u;

            if( null != inputBuffer ) {
                // A fresh random IV is written straight into the front of the frame and then
                // copied out for the cipher call.
                TorritixRandomNumberGenerator.GetBytes(encryptedInputBuffer.AsSpan(0, (int)_metadataKey.IvLength));

                var iv = new byte[_metadataKey.IvLength];
                Array.Copy(encryptedInputBuffer, 0, iv, 0, (int)_metadataKey.IvLength);

                var gcm = new TorritixAuthenticatedAesGcm();

                (byte[] cipherText, byte[] tag) = gcm.Encrypt(_metadataKey.Key, iv, inputBuffer);

                Array.Copy(cipherText, 0, encryptedInputBuffer, (int)_metadataKey.IvLength, cipherText.Length);

                Array.Copy(tag, 0, encryptedInputBuffer, _metadataKey.IvLength + cipherText.Length, tag.Length);
            }

            // The returned length counts framed bytes written by the driver, not plaintext bytes.
            outputLength = Ioctl(code,
                                    encryptedInputBuffer, encryptedOutputBuffer,
                                    0, (null == encryptedInputBuffer ? 0 : encryptedInputBuffer.Length),
                                    0, (null == encryptedOutputBuffer ? 0 : encryptedOutputBuffer.Length));

            // Decrypts only when the reply holds more than an IV and a tag; a shorter reply leaves
            // outputBuffer untouched. The tag is read from just before outputLength, not from the
            // end of the buffer, so a reply of IvLength + 40 + TagLength bytes yields 40 bytes of
            // ciphertext.
            if (outputLength > _metadataKey.IvLength + TorritixAuthenticatedAesGcm.TagLength && null != encryptedOutputBuffer) {
                var iv = new byte[_metadataKey.IvLength];
                var tag = new byte[TorritixAuthenticatedAesGcm.TagLength];

                Array.Copy(encryptedOutputBuffer, 0, iv, 0, (int)_metadataKey.IvLength);
                Array.Copy(encryptedOutputBuffer, outputLength - TorritixAuthenticatedAesGcm.TagLength, tag, 0, TorritixAuthenticatedAesGcm.TagLength);

                var gcm = new TorritixAuthenticatedAesGcm();
                var cipherText = encryptedOutputBuffer.AsSpan((int)_metadataKey.IvLength, (int)outputLength - ((int)_metadataKey.IvLength + TorritixAuthenticatedAesGcm.TagLength)).ToArray();
                var decryptedBuffer = gcm.Decrypt(_metadataKey.Key, iv, cipherText, tag);

                // Plaintext lands at the start of outputBuffer; bytes past it keep their earlier
                // contents.
                Array.Copy(decryptedBuffer, 0, outputBuffer, 0, decryptedBuffer.Length);
            }
        }

        /// <summary>
        /// Removes a log's metadata file without needing an open instance; a missing file or folder
        /// is not an error, and any other failure is rethrown.
        /// </summary>
        public static void Delete(ILogManager manager, string logName) {
            var filename = Path.Combine(manager.EventFolderHeirarchy, logName, manager.MetadataFileName);
            try {
                if (File.Exists(filename)) {
                    File.Delete(filename);
                }
            }
            catch (Exception e) {
                // The type comparison is exact, so subclasses of these two exceptions are
                // rethrown.
                if (!e.GetType().Equals(typeof(FileNotFoundException)) && !e.GetType().Equals(typeof(DirectoryNotFoundException))) {
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs only when the manager is secured. The KeyExchange carrying the per-log key is
        /// encrypted with RSA-OAEP-SHA256 under the manager's public key and sent through the base
        /// Ioctl overload, not the encrypting wrapper, because the metadata key has not yet been
        /// given to the driver. A legacy-detection error is ignored; any other driver error is
        /// wrapped in a plain Exception.
        /// </summary>
        protected void SetCommunicationsKey() {
            if (_manager.IsSecured) {
                var keyExchange = new KeyExchange() {
                    Algorithm = DtdselAlgorithm.Aes,
                    Mode = DtdselMode.GCM,
                    IvLength = DriverInterface.Constants.GcmIvLength,
                    Key = _secrets.Key
                };

                byte[] encryptedBlob = null;

                // Encrypt DtdselCommunicationsKey with public key from DRE
                using (var publicKeyBlob = new BcryptRsaKey()) {
                    publicKeyBlob.SetBlob(_manager.PublicKey);
                    encryptedBlob = publicKeyBlob.Encrypt(keyExchange.GetBytes(), System.Security.Cryptography.RSAEncryptionPadding.OaepSHA256);
                }

                if (null != encryptedBlob) {
                    try {
                        Ioctl(IoctlCodes.KeyExchange, encryptedBlob, null, 0, encryptedBlob.Length, 0, 0);
                    }
                    catch (SecureEventLogIOCTLException x) {
                        if (x.OpenError != DetectLegacyIoctlError) {
                            throw new Exception($"Could not set communications key: {x.Message}", x);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mode rules: CreateNew needs no stored secret and an existing one is a tamper exception;
        /// Open and OpenOrCreate need one and a missing one is a tamper exception; any other mode,
        /// Create included, is rejected up front. A KeyNotFoundException from storage counts the
        /// same as a null result.
        /// </summary>
        protected void GetSecrets(FileMode mode) {
            if (FileMode.CreateNew != mode && FileMode.Open != mode && FileMode.OpenOrCreate != mode) {
                throw new ArgumentOutOfRangeException($"Cannot handle file mode of {mode}");
            }

            byte[] data = null;
            try {
                data = _manager.SecureStorage.RetrieveData(_logName);
            }
            catch (System.Collections.Generic.KeyNotFoundException) {
            }

            if (data == null) {
                if (FileMode.CreateNew != mode && FileMode.Create != mode) {
                    throw new SecureEventLogTamperException("secrets missing in secure storage");
                }
            }
            else {
                if (FileMode.CreateNew == mode) {
                    throw new SecureEventLogTamperException("Existing secret for create log");
                }
            }

            // New secrets get a random key of AesKeyLength256 bytes and are saved under the log
            // name before use, so a later Open finds them.
            if (null == data) {
                _secrets = new DriverSecrets();

                var rng = new TorritixRandomNumberGenerator();
                _secrets.Key = new byte[DriverInterface.Constants.AesKeyLength256];
                rng.GetBytes(_secrets.Key);

                _manager.SecureStorage.SaveData(_logName, _secrets.GetBytes());
            }
            else {
                _secrets = DriverSecrets.FromBytes(data);
            }
        }

        /// <summary>
        /// Fills the properties a create-mode Open sends to the driver. Keys match
        /// case-insensitively and unknown keys are ignored. Values are unboxed, so numeric ones
        /// must be boxed as uint (a boxed int for version throws InvalidCastException), and
        /// signingkey must be a byte[] key blob.
        /// </summary>
        public void SetProperties(Dictionary<string, object> properties) {
            foreach (var kvp in properties) {
                if (kvp.Key.Equals("version", StringComparison.OrdinalIgnoreCase)) {
                    _contentVersion = (uint)kvp.Value;
                }
                else if (kvp.Key.Equals("recordlength", StringComparison.OrdinalIgnoreCase)) {
                    _recordLength = (uint)kvp.Value;
                }
                else if (kvp.Key.Equals("retentionperiodindays", StringComparison.OrdinalIgnoreCase)) {
                    _retentionPeriodInDays = (uint)kvp.Value;
                }
                else if (kvp.Key.Equals("signingalgorithm", StringComparison.OrdinalIgnoreCase)) {
                    _signingAlgorithm = (DtdselAlgorithm)kvp.Value;
                }
                else if (kvp.Key.Equals("hashalgorithm", StringComparison.OrdinalIgnoreCase)) {
                    _hashAlgorithm = (DtdselHash)kvp.Value;
                }
                else if (kvp.Key.Equals("signingkey", StringComparison.OrdinalIgnoreCase)) {
                    _signingKey = new BcryptRsaKey();
                    _signingKey.SetBlob((byte[])kvp.Value);
                }
            }
        }

        public ILogFile GetNewLogFile() {
            return new LogFile();
        }
    }
}
