/*
 * Stores a plugin's JSON result in two places: a file named after the plugin ID in a results
 * directory under the common application data folder, and a string value of the same name under a
 * fixed registry key. WriteJsonResult rejects an empty blob, then runs the file write and the
 * registry write in that order. Directory and file creation, opening and ACL reapplication go
 * through a path-integrity implementation fetched on each write. Each write catches and logs its
 * own exceptions, so a file-side failure does not stop the registry write.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace Torritix.TrustedDevice.Common.ProducerConsumer
{
    public class WriteJsonBlobResult : IWriteJsonBlobResult
    {
        /// <summary>
        /// Registry key under which each result is stored as a value named "&lt;pluginID&gt;.json".
        /// </summary>
        private static readonly string _jsonResultRegistryKeyPath = @"Software\Torritix\TrustedDevice\Results";
        private readonly string _jsonResultBlobPath;
        private readonly string _torritixPath;
        private readonly ILogHelper _logHelper;
        private readonly IPathIntegrityImplementationObject _pathIntegrityImplementationObject;
        private readonly IRegistryKeyFactory _registryKeyFactory;

        // UTF-8 without BOM.
        private static readonly System.Text.Encoding Utf8NoBom = new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: false);

        /// <summary>
        /// Set on every file write to that call's target path, so it only reflects the most recent
        /// plugin written.
        /// </summary>
        public string JsonResultFilePath { get; set; }
        private string JsonResultDirectoryPath { get; set; }
        private string JsonBlobFileName { get; set; }
        public WriteJsonBlobResult(IRegistryKeyFactory registryKeyFactory, ILogHelper logHelper, IPathIntegrityImplementationObject pathIntegrityImplementationObject)
        {
            _registryKeyFactory = registryKeyFactory;
            _jsonResultBlobPath = @"trusteddevice\results";
            // Example: "C:\ProgramData\Torritix\" with a trailing separator.
            _torritixPath = GetTorritixPath();
            _logHelper = logHelper;

            this._pathIntegrityImplementationObject = pathIntegrityImplementationObject;
            // Computed once here; for the example root above this gives
            // "C:\ProgramData\Torritix\trusteddevice\results", and every result file lands
            // directly in it.
            JsonResultDirectoryPath = Path.Combine(_torritixPath, _jsonResultBlobPath);
        }

        private static string GetTorritixPath()
        {
            // Path.Combine adds no trailing separator, so one is appended explicitly to keep the
            // root ending in a separator.
            return new StringBuilder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix")).Append(Path.DirectorySeparatorChar).ToString();
        }

        private void WriteJsonResultToFile(string pluginName, string jsonResultBlob, string pluginID)
        {
            _logHelper.LogDebug($"{pluginName} - Started writing JSON result blob to output directory");
            // Path.GetFileName keeps only the last path segment, so a pluginID such as "..\x"
            // yields "x.json" and the file name cannot point outside the results directory.
            JsonBlobFileName = Path.GetFileName($"{pluginID}.json");
            JsonResultFilePath = Path.Combine(JsonResultDirectoryPath, JsonBlobFileName);

            try
            {
                IPathIntegrityImplementation pathIntegrityIms = this._pathIntegrityImplementationObject.GetPathIntegrityImplementationObject(this._logHelper);

                // If directory doesn't already exist - create one
                if (!(Directory.Exists(JsonResultDirectoryPath)))
                {
                DirectoryInfo directoryInfo = null;
                try
                {
                    directoryInfo = pathIntegrityIms.CreateDirectoryWithDesiredAcls(JsonResultDirectoryPath);
                }
                catch (Exception ex)
                {
                    this._logHelper.LogException("WriteJsonResultToFile - Exception occurred while creating result directory with desired access controls and symlink validation", ex);
                }

                // A null result, whether returned or left by a caught exception, ends the write
                // without creating the file; the registry write still runs afterwards.
                if (directoryInfo == null)
                {
                    this._logHelper.LogError("WriteJsonResultToFile - JSON result directory creation failure");
                    return;
                }
            }

            // New files are created through the ACL-aware call and written immediately; existing
            // files take the else branch and are reopened for write instead.
            if (!(File.Exists(JsonResultFilePath)))
            {
                FileStream fileStream = null;
                try
                {
                    fileStream = pathIntegrityIms.CreateFileWithDesiredAcls(JsonResultFilePath);
                }
                catch (Exception ex)
                {
                    this._logHelper.LogException("WriteJsonResultToFile - Exception occurred while creating JSON result file with desired access controls and symlink validation", ex);
                }

                    if (fileStream == null)
                    {
                        this._logHelper.LogError("WriteJsonResultToFile - JSON result file creation failure");
                        return;
                    }

                    // Disposing the StreamWriter also closes fileStream, so the file is closed
                    // before its ACLs are reapplied.
                    using (StreamWriter streamWriter = new StreamWriter(fileStream, Utf8NoBom))
                    {
                        streamWriter.Write(jsonResultBlob);
                    }

                    this._logHelper.LogDebug($"JSON result directory creation with required ACl's has been succeed.");
                    pathIntegrityIms.ReapplyAclsToExistingFile(JsonResultFilePath);
                }
                else
                {
                    this._logHelper.LogDebug($"JSON result directory creation with required ACl's has been succeed.");
                    Stream stream = null;
                    try
                    {
                        stream = pathIntegrityIms.OpenFileForWriteWithDesiredAcls(JsonResultFilePath);
                    }
                    catch (Exception ex)
                    {
                        this._logHelper.LogException("WriteJsonResultToFile - Exception occurred while opening JSON result file for write with symlink validation", ex);
                    }

                    // A null stream, from the call or from a caught exception, aborts before
                    // anything is written to the existing file.
                    if (stream == null)
                    {
                        this._logHelper.LogError($"WriteJsonResultToFile - Symlink/junction detected on result file path or file open failure — aborting write: {JsonResultFilePath}");
                        return;
                    }

                    using (StreamWriter streamWriter = new StreamWriter(stream, Utf8NoBom))
                    {
                        streamWriter.Write(jsonResultBlob);
                    }

                    pathIntegrityIms.ReapplyAclsToExistingFile(JsonResultFilePath);
                }
            }
            catch (Exception ex)
            {
                _logHelper.LogException($"{pluginName} - Unable to write JSON result to '{JsonResultFilePath}'", ex);
            }

        }

        private void WriteJsonResultToRegistry(string pluginName, string jsonResultBlob, string pluginID)
        {
            _logHelper.LogDebug($"{pluginName} - Started writing JSON result blob to registry '{_jsonResultRegistryKeyPath}'");

            try
            {
                // Round-tripping through Newtonsoft.Json compacts the blob to one line, e.g. "{
                // \"a\": 1 }" becomes "{\"a\":1}"; a blob that is not valid JSON throws here and
                // is logged below, so nothing reaches the registry although the file was already
                // written.
                var jsonResult = JsonConvert.SerializeObject(JsonConvert.DeserializeObject(jsonResultBlob), Newtonsoft.Json.Formatting.None);

                // No RegistrySecurity is passed, and the 64-bit view makes a 32-bit process
                // address the same key as a 64-bit one on a 64-bit system.
                using (IRegistryKey regKey = _registryKeyFactory.CreateKey(_jsonResultRegistryKeyPath, (RegistrySecurity)null, Microsoft.Win32.RegistryView.Registry64))
                {
                    regKey.SetValue($"{pluginID}.json", jsonResult);
                }
            }
            catch (Exception ex)
            {
                _logHelper.LogException($"{pluginName} - Unable to write JSON result to registry '{_jsonResultRegistryKeyPath}'", ex);
            }
        }

        public void WriteJsonResult(string pluginName, string jsonResultBlob, string pluginID)
        {
            // Null and empty blobs both raise ArgumentNullException before anything is written; a
            // whitespace-only blob passes and reaches both writers.
            if (string.IsNullOrEmpty(jsonResultBlob))
                throw new ArgumentNullException(nameof(jsonResultBlob));

            WriteJsonResultToFile(pluginName, jsonResultBlob, pluginID);
            WriteJsonResultToRegistry(pluginName, jsonResultBlob, pluginID);
        }
    }
}
