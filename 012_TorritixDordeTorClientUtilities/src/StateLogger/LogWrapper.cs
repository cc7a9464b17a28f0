/*
 * Writes registration, remote-command and installer state strings to the file logger as single
 * prefixed lines. Registration input must be a JSON object, and its InstanceID is stripped before
 * logging. The logOwners argument is unused and every method returns true, so callers cannot
 * detect a logging problem from the result.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    public class LogWrapper : ISystemStateLogger
    {
        private static readonly ILogger _logger = LogManager.GetLogger(typeof(LogWrapper));

        public bool LogRegistryState(string registryStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            // Throws, uncaught, if the text is null, is not valid JSON, or is not a JSON object,
            // for example "[1]" or "null".
            JsonObject jsonObject = JsonNode.Parse(registryStateInfo).AsObject();
            // Removing an absent InstanceID is not an error, so input without it is logged
            // unchanged apart from formatting.
            jsonObject.Remove("InstanceID");
            // Re-serializing writes compact JSON, so the caller's original whitespace and
            // indentation are not kept.
            registryStateInfo = JsonSerializer.Serialize(jsonObject);
            switch (logLevel)
            {
                case SystemStateLogLevel.Information:
                    _logger.Info("Registration State :" + registryStateInfo);
                    break;
                case SystemStateLogLevel.Warning:
                    // Warning is written through Error, the same level the other two methods use
                    // for Warning and Error.
                    _logger.Error("Registration State :" + registryStateInfo);
                    break;
                // Error and any other level land here and are written at Info.
                default:
                    _logger.Info("Registration State :" + registryStateInfo);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Unlike the registration method, there is no default branch here. Levels other than
        /// Information, Warning and Error log nothing yet still return true.
        /// </summary>
        public bool LogRemoteCommandState(string remoteCommandStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            switch (logLevel)
            {
                case SystemStateLogLevel.Information:
                    _logger.Info("Remote commmand State :" + remoteCommandStateInfo);
                    break;
                case SystemStateLogLevel.Warning:
                    _logger.Error("Remote commmand State :" + remoteCommandStateInfo);
                    break;
                case SystemStateLogLevel.Error:
                    _logger.Error("Remote commmand State :" + remoteCommandStateInfo);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Levels other than Information, Warning and Error are silently dropped here too, with true
        /// returned regardless.
        /// </summary>
        public bool LogInstallerState(string installationState, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            switch (logLevel)
            {
                case SystemStateLogLevel.Information:
                    _logger.Info("Installation State :" + installationState);
                    break;
                case SystemStateLogLevel.Warning:
                    _logger.Error("Installation State :" + installationState);
                    break;
                case SystemStateLogLevel.Error:
                    _logger.Error("Installation State :" + installationState);
                    break;
            }

            
            return true;
        }
    }
}
