using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Torritix.TrustedDevice.Common.Interfaces;
using Microsoft.Win32;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// Versioned cleanse of the ProgramData folder: rotates signing keys, purges stale
    /// Secure Event Log queues and recreates the private subtree.
    /// </summary>
    public class ProgramDataCleanseService
    {
        // Bump this value whenever a new cleanse step needs to force a re-run on
        // all devices that have already stamped a lower version.
        public const int CurrentSchemaVersion = 4;

        /// <summary>
        /// May be null; every log call uses the null-conditional operator, so logging is optional.
        /// </summary>
        private readonly ILogHelper _log;
        private readonly IPathIntegrityImplementation _pathIntegrity;
        private readonly ISecureStorage _secureStorage;
        private readonly IRegistryKeyFactory _registryKeyFactory;
        private readonly string _torritixDataFolder;

        /// <summary>
        /// Secure Event Log queue names whose metadata stores are purged during the cleanse.
        /// </summary>
        private static readonly string[] SelQueueNames = new[]
        {
            "BIOSEventsSSR",
            "BIOSAttributesSSR",
            "BIOSPLDMEventsSSR",
            "ImageCaptureSSR",
            "IoAEventsSSR",
        };

        /// <summary>
        /// Primary constructor. All dependencies except the log must be provided.
        /// </summary>
        public ProgramDataCleanseService(
            ILogHelper log,
            IPathIntegrityImplementation pathIntegrity,
            ISecureStorage secureStorage,
            IRegistryKeyFactory registryKeyFactory,
            string torritixDataFolder = null)
        {
            // Only the log may be null; the other dependencies throw ArgumentNullException.
            _log = log;
            _pathIntegrity = pathIntegrity ?? throw new ArgumentNullException(nameof(pathIntegrity));
            _secureStorage = secureStorage ?? throw new ArgumentNullException(nameof(secureStorage));
            _registryKeyFactory = registryKeyFactory ?? throw new ArgumentNullException(nameof(registryKeyFactory));
            // Injectable; defaults to the Torritix folder under CommonApplicationData.
            _torritixDataFolder = string.IsNullOrEmpty(torritixDataFolder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix")
                : torritixDataFolder;
        }

        /// <summary>
        /// Runs the cleanse if the schema version stamp is absent or lower than
        /// CurrentSchemaVersion.  Safe to call on every run —
        /// the version check makes it a no-op after the first successful pass.
        /// </summary>
        public void RunIfNeeded()
        {
            try
            {
                // The stamp sits inside the private subtree, so WriteSchemaVersion may need to
                // create that folder first.
                string stampPath = Path.Combine(_torritixDataFolder, "trusteddevice", "private", ".pdsecversion");
                int currentVersion = ReadSchemaVersion(stampPath);

                // A stamp higher than CurrentSchemaVersion also skips, so a downgraded build never
                // re-runs the cleanse.
                if (currentVersion >= CurrentSchemaVersion)
                {
                    _log?.LogInfo($"[ProgramDataCleanseService] Schema version {currentVersion} is current — skipping cleanse.");
                    return;
                }

                _log?.LogInfo($"[ProgramDataCleanseService] Device schema version {currentVersion} < {CurrentSchemaVersion} — starting cleanse.");

                // Each step is independent; failures are logged and skipped.
                // The version stamp is written only when all tracked steps succeed; until then the
                // cleanse will retry on the next start.
                bool rotationSucceeded = RotateAndClearSigningKeys();
                // Every step runs even if an earlier one failed, so one failure does not block the
                // others; only the four tracked results gate the stamp.
                bool eventDataSucceeded = DeleteStaleSecureEventLogQueues();
                bool selQueueRegistrySucceeded = DeleteStaleSecureEventLogQueueRegistrations();
                bool selQueueMetadataSucceeded = DeleteStaleSelQueueMetadataStores();
                // Folder removal and subtree creation are not tracked; their failures never stop
                // the stamp from being written.
                DeleteLegacyFolders();
                EnsurePrivateSubtreeExists();

                // Example: if one SEL queue store fails to purge, the stamp is not written and the
                // whole cleanse, including key rotation, runs again on the next start.
                if (rotationSucceeded && eventDataSucceeded && selQueueRegistrySucceeded && selQueueMetadataSucceeded)
                {
                    WriteSchemaVersion(stampPath, CurrentSchemaVersion);
                    _log?.LogInfo($"[ProgramDataCleanseService] Cleanse complete. Schema version written: {CurrentSchemaVersion}.");
                }
                else
                {
                    _log?.LogWarning("[ProgramDataCleanseService] Rotation incomplete (DCF backup deletion, Secure Event Log queue purge, SEL registry clear, or SEL metadata store purge failed) — skipping schema version stamp so it is retried on next start.");
                }
            }
            catch (Exception ex)
            {
                // Catches anything the steps let escape so that startup is never aborted by the
                // cleanse.
                _log?.LogException("[ProgramDataCleanseService] Unhandled exception during cleanse.", ex);
            }
        }

        /// <summary>
        /// Returns 0 when the file is missing, unreadable or not an integer, which is always below
        /// CurrentSchemaVersion and forces a cleanse.
        /// </summary>
        private int ReadSchemaVersion(string stampPath)
        {
            try
            {
                if (File.Exists(stampPath) &&
                    int.TryParse(File.ReadAllText(stampPath, Encoding.UTF8).Trim(), out int version))
                {
                    return version;
                }
            }
            catch (Exception ex)
            {
                _log?.LogException("[ProgramDataCleanseService] Could not read schema version stamp.", ex);
            }
            return 0; // absent or unreadable — treat as legacy device
        }

        private void WriteSchemaVersion(string stampPath, int version)
        {
            try
            {
                // Create the parent directory through the path integrity implementation.
                string stampDir = Path.GetDirectoryName(stampPath);
                if (!string.IsNullOrEmpty(stampDir) && !Directory.Exists(stampDir))
                {
                    // Creating the directory through the path integrity implementation lets it
                    // apply its ACLs, which Directory.CreateDirectory would not.
                    _pathIntegrity.InsurePathObjectExists(stampDir, isDirectory: true);
                }
                // If validation fails the stamp stays unwritten, so the cleanse runs again on the
                // next start.
                if (!_pathIntegrity.ValidatePathBeforeWrite(stampPath))
                {
                    _log?.LogWarning("[ProgramDataCleanseService] Symlink/junction detected on schema version stamp path — aborting stamp write.");
                    return;
                }
                File.WriteAllText(stampPath, version.ToString(), Encoding.UTF8);
                // ACLs are reapplied after the write because File.WriteAllText creates the file
                // with inherited permissions.
                _pathIntegrity.ReapplyAclsToExistingFile(stampPath);
            }
            catch (Exception ex)
            {
                // A failed write is only logged; RunIfNeeded still logs completion, and the
                // cleanse repeats on the next start.
                _log?.LogException("[ProgramDataCleanseService] Could not write schema version stamp.", ex);
            }
        }

        // -----------------------------------------------------------------------
        // Step 1 — Rotate signing key pairs
        // -----------------------------------------------------------------------

        /// <summary>
        /// Deletes the signing key files of each module from both the current
        /// trusteddevice\private\{module}\ location and the legacy
        /// trusteddevice\{module}\ location, and purges their DCF backup stores.
        ///
        /// Returns false if any step fails (logged internally); the caller
        /// then skips writing the schema version stamp so the next start retries.
        /// </summary>
        private bool RotateAndClearSigningKeys()
        {
            bool allOk = true;

            // The &= operator makes every key rotate even after an earlier one fails, while one
            // failure still marks the whole step as failed.
            allOk &= RotateKeyFile(_secureStorage,
                Path.Combine(_torritixDataFolder, "trusteddevice", "private", "biosevents", "privatessr.xml"),
                Path.Combine(_torritixDataFolder, "trusteddevice", "biosevents", "privatessr.xml"),
                "BIOS signing key");

            allOk &= RotateKeyFile(_secureStorage,
                Path.Combine(_torritixDataFolder, "trusteddevice", "private", "imagecapture", "privatessr.xml"),
                Path.Combine(_torritixDataFolder, "trusteddevice", "imagecapture", "privatessr.xml"),
                "ImageCapture signing key");

            allOk &= RotateKeyFile(_secureStorage,
                Path.Combine(_torritixDataFolder, "trusteddevice", "private", "secureeventlog", "logdatassr.xml"),
                Path.Combine(_torritixDataFolder, "trusteddevice", "secureeventlog", "logdatassr.xml"),
                "SEL signing key");

            // The IoA legacy key sits directly under trusteddevice and has its own file name,
            // unlike the other modules.
            allOk &= RotateKeyFile(_secureStorage,
                Path.Combine(_torritixDataFolder, "trusteddevice", "private", "ioaevents", "privatessr.xml"),
                Path.Combine(_torritixDataFolder, "trusteddevice", "ioadatassr.xml"),
                "IoA signing key");

            return allOk;
        }

        /// <summary>
        /// Rotates a single signing key: removes the key file from both the new
        /// and the legacy location and deletes the DCF backup stores for both paths.
        ///
        /// Returns false if a file deletion or the DCF backup deletion fails (logged internally).
        /// </summary>
        private bool RotateKeyFile(
            ISecureStorage storage,
            string newPath,
            string legacyPath,
            string label)
        {
            // The legacy path is tried even if deleting the new one fails; a missing file counts
            // as success.
            bool filesOk = TryDeleteFile(newPath, label + " (new location)");
            filesOk &= TryDeleteFile(legacyPath, label + " (legacy location)");
            try
            {
                // Both backup stores are purged even when a file deletion failed, but filesOk
                // still carries that failure.
                storage.DeleteDcfBackupStore(legacyPath);
                storage.DeleteDcfBackupStore(newPath);
                _log?.LogInfo($"[ProgramDataCleanseService] DCF backup stores purged for {label}.");
                return filesOk;
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException is logged as a warning without a stack trace; any
                // other exception is logged in full.
                _log?.LogWarning($"[ProgramDataCleanseService] Failed to purge DCF backup store for {label} — rotation incomplete, will retry on next start. {ex.Message}");
                return false;
            }
            catch (Exception ex)
            {
                _log?.LogException($"[ProgramDataCleanseService] Failed to purge DCF backup store for {label} — rotation incomplete, will retry on next start.", ex);
                return false;
            }
        }

        private bool TryDeleteFile(string path, string label)
        {
            try
            {
                if (File.Exists(path))
                {
                    // Validate that the path is not a reparse point before deleting:
                    // a symlink could redirect the delete to an arbitrary file.
                    if (!_pathIntegrity.ValidatePathBeforeWrite(path))
                    {
                        _log?.LogWarning($"[ProgramDataCleanseService] Symlink/junction detected — skipping deletion of {label}: {path}");
                        // A refused path returns false, so the stamp is withheld and the deletion
                        // is retried on the next start.
                        return false;
                    }
                    File.Delete(path);
                    _log?.LogInfo($"[ProgramDataCleanseService] Deleted {label}: {path}");
                }
                // A file that does not exist counts as deleted, so the step passes on a clean
                // device.
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                _log?.LogWarning($"[ProgramDataCleanseService] Access denied deleting {label}: {path} — {ex.Message}");
                return false;
            }
            catch (Exception ex)
            {
                _log?.LogException($"[ProgramDataCleanseService] Failed to delete {label}: {path}", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true if the directory at <paramref name="path"/> is owned by SYSTEM or
        /// the built-in Administrators group. Standard accounts cannot change an entry's
        /// owner, so this guards against planted directories before a delete.
        /// Returns false on any error (fail-closed: treat as unsafe if ownership is unknown).
        /// virtual so tests can override without touching the real file system.
        /// </summary>
        protected virtual bool IsOwnedBySystemOrAdmins(string path)
        {
            try
            {
                var dirInfo = new DirectoryInfo(path);
                var security = dirInfo.GetAccessControl(AccessControlSections.Owner);
                var ownerIdentity = security.GetOwner(typeof(SecurityIdentifier));
                // A null owner or one that cannot be mapped to a SID is treated as not owned.
                if (!(ownerIdentity is SecurityIdentifier ownerSid))
                {
                    return false;
                }
                var systemSid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                var adminsSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                return ownerSid.Equals(systemSid) || ownerSid.Equals(adminsSid);
            }
            catch
            {
                // Every error, including a missing directory, means "not owned", so callers skip
                // the delete.
                return false; // fail-closed
            }
        }

        // -----------------------------------------------------------------------
        // Step 2 — Wipe stale Secure Event Log queues
        //
        // The queues are stored under
        //   ProgramData\Torritix\SecureEventLogs
        // and registered under
        //   HKLM\Software\Torritix\TrustedDevice\EventQueuesSSR
        // -----------------------------------------------------------------------

        /// <summary>
        /// Recursively deletes the SecureEventLogs folder under ProgramData\Torritix.
        ///
        /// Returns false on any failure so that the caller skips writing the
        /// .pdsecversion stamp and the cleanse retries on the next start.
        /// </summary>
        private bool DeleteStaleSecureEventLogQueues()
        {
            string path = Path.Combine(_torritixDataFolder, "SecureEventLogs");
            try
            {
                // A store that is already absent counts as purged, so after a successful pass
                // later retries do not fail here.
                if (!Directory.Exists(path))
                {
                    _log?.LogInfo($"[ProgramDataCleanseService] Secure Event Log queue store already absent — nothing to purge: {path}");
                    return true;
                }

                // Validate the path is not a reparse point before recursively deleting it.
                if (!_pathIntegrity.ValidateCorrectPathIntegrity(path, isDirectory: true))
                {
                    _log?.LogWarning($"[ProgramDataCleanseService] Symlink/junction detected — skipping Secure Event Log queue purge: {path}");
                    return false;
                }

                // Verify ownership before the recursive delete so that a directory
                // planted by a standard account is not deleted.
                if (!IsOwnedBySystemOrAdmins(path))
                {
                    _log?.LogWarning($"[ProgramDataCleanseService] Secure Event Log queue store not owned by SYSTEM or Administrators — skipping purge to avoid unsafe recursive delete: {path}");
                    return false;
                }

                // Recursive delete; a file locked by another process raises IOException and the
                // step is retried on the next start.
                Directory.Delete(path, recursive: true);
                _log?.LogInfo($"[ProgramDataCleanseService] Purged stale Secure Event Log queue store: {path}");
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                _log?.LogWarning($"[ProgramDataCleanseService] Access denied purging Secure Event Log queue store: {path} — will retry on next start. {ex.Message}");
                return false;
            }
            catch (IOException ex)
            {
                _log?.LogWarning($"[ProgramDataCleanseService] I/O error purging Secure Event Log queue store: {path} — will retry on next start. {ex.Message}");
                return false;
            }
            catch (Exception ex)
            {
                _log?.LogException($"[ProgramDataCleanseService] Failed to purge Secure Event Log queue store: {path} — will retry on next start.", ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the HKLM\Software\Torritix\TrustedDevice\EventQueuesSSR registry key tree
        /// in the 64-bit registry view.
        ///
        /// Returns false on failure so that the caller skips writing the .pdsecversion
        /// stamp and the cleanse retries on the next start.
        /// </summary>
        private bool DeleteStaleSecureEventLogQueueRegistrations()
        {
            try
            {
                // The 64-bit view is forced so that a 32-bit process still targets the native key
                // rather than the WOW6432Node copy.
                _registryKeyFactory.DeleteKeyTree(
                    RegistryHive.LocalMachine,
                    @"Software\Torritix\TrustedDevice\EventQueuesSSR",
                    RegistryView.Registry64);
                _log?.LogInfo(@"[ProgramDataCleanseService] Cleared Secure Event Log queue registry registrations: HKLM\Software\Torritix\TrustedDevice\EventQueuesSSR");
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                _log?.LogWarning($"[ProgramDataCleanseService] Access denied clearing Secure Event Log queue registry registrations — will retry on next start. {ex.Message}");
                return false;
            }
            catch (Exception ex)
            {
                _log?.LogException("[ProgramDataCleanseService] Failed to clear Secure Event Log queue registry registrations — will retry on next start.", ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the metadata store of each known Secure Event Log queue through
        /// <see cref="ISecureStorage.DeleteSelQueueFileStore"/>.
        ///
        /// Returns false on deletion failures so that the caller skips writing the
        /// schema version stamp and the cleanse retries on the next start.
        /// </summary>
        private bool DeleteStaleSelQueueMetadataStores()
        {
            bool allOk = true;
            // Each queue is attempted even after an earlier one fails, so one bad store does not
            // stop the rest.
            foreach (string queueName in SelQueueNames)
            {
                try
                {
                    _secureStorage.DeleteSelQueueFileStore(queueName);
                    _log?.LogInfo($"[ProgramDataCleanseService] Purged SEL metadata store for queue: {queueName}");
                }
                catch (InvalidOperationException ex)
                {
                    _log?.LogWarning($"[ProgramDataCleanseService] Failed to purge SEL metadata store for '{queueName}' — will retry on next start. {ex.Message}");
                    allOk = false;
                }
                catch (Exception ex)
                {
                    _log?.LogException($"[ProgramDataCleanseService] Failed to purge SEL metadata store for '{queueName}' — will retry on next start.", ex);
                    allOk = false;
                }
            }
            return allOk;
        }

        // -----------------------------------------------------------------------
        // Step 3 — Delete empty legacy module folders
        // -----------------------------------------------------------------------

        /// <summary>
        /// Removes the legacy trusteddevice\{module} folders when they are empty.
        /// </summary>
        private void DeleteLegacyFolders()
        {
            string torritixDataFolder = _torritixDataFolder;

            // Only the three modules with their own legacy folders are listed; the IoA legacy key
            // was a file directly under trusteddevice.
            TryDeleteEmptyDirectory(Path.Combine(torritixDataFolder, "trusteddevice", "biosevents"), "Legacy BiosEvents folder");
            TryDeleteEmptyDirectory(Path.Combine(torritixDataFolder, "trusteddevice", "imagecapture"), "Legacy ImageCapture folder");
            TryDeleteEmptyDirectory(Path.Combine(torritixDataFolder, "trusteddevice", "secureeventlog"), "Legacy SecureEventLog folder");
        }

        private void TryDeleteEmptyDirectory(string path, string label)
        {
            try
            {
                // Only empty folders are removed, so leftover user or module files are kept and
                // just logged.
                if (Directory.Exists(path) && Directory.GetFileSystemEntries(path).Length == 0)
                {
                    // Validate the folder is not a reparse point before deleting it.
                    if (!_pathIntegrity.ValidateCorrectPathIntegrity(path, isDirectory: true))
                    {
                        _log?.LogWarning($"[ProgramDataCleanseService] Symlink/junction detected — skipping deletion of {label}: {path}");
                        return;
                    }
                    // Verify ownership before deletion: directories not owned by SYSTEM or
                    // BUILTIN\Administrators are skipped.
                    if (!IsOwnedBySystemOrAdmins(path))
                    {
                        _log?.LogWarning($"[ProgramDataCleanseService] Directory not owned by SYSTEM or Administrators — skipping deletion of {label}: {path}");
                        return;
                    }
                    // Non-recursive delete; if an entry appears after the emptiness check it
                    // throws and the error is logged.
                    Directory.Delete(path);
                    _log?.LogInfo($"[ProgramDataCleanseService] Deleted {label}: {path}");
                }
                else if (Directory.Exists(path))
                {
                    _log?.LogWarning($"[ProgramDataCleanseService] {label} not empty — skipping deletion: {path}");
                }
            }
            catch (Exception ex)
            {
                _log?.LogException($"[ProgramDataCleanseService] Failed to delete {label}: {path}", ex);
            }
        }

        // -----------------------------------------------------------------------
        // Step 4 — Create the private subtree
        //
        // This step runs unconditionally (not gated behind rotation success).
        // Directories are created via InsurePathObjectExists rather than
        // Directory.CreateDirectory so the path integrity implementation applies their ACLs.
        // -----------------------------------------------------------------------

        private void EnsurePrivateSubtreeExists()
        {
            // The parent is listed first so its ACLs are in place before the module folders are
            // created under it.
            EnsureDirectory(Path.Combine(_torritixDataFolder, "trusteddevice", "private"),                    "private");
            EnsureDirectory(Path.Combine(_torritixDataFolder, "trusteddevice", "private", "biosevents"),      "private\\biosevents");
            EnsureDirectory(Path.Combine(_torritixDataFolder, "trusteddevice", "private", "imagecapture"),    "private\\imagecapture");
            EnsureDirectory(Path.Combine(_torritixDataFolder, "trusteddevice", "private", "secureeventlog"),  "private\\secureeventlog");
            EnsureDirectory(Path.Combine(_torritixDataFolder, "trusteddevice", "private", "ioaevents"),       "private\\ioaevents");
        }

        private void EnsureDirectory(string fullPath, string label)
        {
            try
            {
                // Failures are logged and swallowed; they never block the version stamp.
                _pathIntegrity.InsurePathObjectExists(fullPath,isDirectory : true);
                _log?.LogInfo($"[ProgramDataCleanseService] Ensured directory exists: {label}");
            }
            catch (UnauthorizedAccessException ex)
            {
                _log?.LogWarning($"[ProgramDataCleanseService] Access denied creating/securing directory {label}: {fullPath} — {ex.Message}");
            }
            catch (Exception ex)
            {
                _log?.LogException($"[ProgramDataCleanseService] Failed to ensure directory {label}: {fullPath}", ex);
            }
        }
    }
}
