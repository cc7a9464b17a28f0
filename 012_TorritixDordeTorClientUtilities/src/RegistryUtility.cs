using System;
using Microsoft.Win32;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.Contracts;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Values under HKEY_LOCAL_MACHINE (64-bit view), and the agent's own key. Without a registry
    /// (off Windows) reads give an empty string and writes false.
    /// </summary>
    public class RegistryUtility : IRegistryUtility
    {
        /// <summary>
        /// The agent's key; group policy mirrors it under SOFTWARE\Policies.
        /// </summary>
        public const string AgentRegistryKey = @"SOFTWARE\Torritix\DordeTorAgent";

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(RegistryUtility));

        public string GetPropertyValue(string name, string keyPath)
        {
            try
            {
                using var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                using var key = localMachine.OpenSubKey(keyPath);
                return Convert.ToString(key?.GetValue(name)) ?? string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error($"Unable to read registry value {name} of {keyPath} : {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the value named name to the agent's key, creating the key if needed.
        /// </summary>
        public bool SetPropertyValue(string name, string value)
        {
            try
            {
                using var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                using var key = localMachine.CreateSubKey(AgentRegistryKey);
                key.SetValue(name, value);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Unable to write registry value {name} : {ex.Message}");
                return false;
            }
        }
    }
}
