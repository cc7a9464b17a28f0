/*
 * Finds framework plugins for an agent, either in the current process or in a separate agent
 * process that it starts on demand. For an external request, the type is marked as awaited in a
 * shared dictionary, and its hosting agent is looked up in AgentInfo.json. That agent's executable
 * must exist and carry a valid certificate, and it is started unless a process from the same path
 * already runs. The resolver then listens for plugin start events and polls until the plugin
 * reports a running condition or the wait ends. Cleanup unsubscribes, drops the entry and records
 * the loaded plugin on the agent.
 */
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Common.PluginConditions;
using Torritix.Client.Framework.Interfaces;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.ServiceRegistry.ExtenalAgentModel;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Torritix.UnifiedAgent.SubAgentControl.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Threading;

namespace Torritix.DordeTor.Client.ServiceRegistry
{
    [SupportedOSPlatform("windows")]
    public class PluginResolver : IPluginResolver
    {
        private readonly ILogger Logger = LogManager.GetLogger(typeof(PluginResolver));
        /// <summary>
        /// Agent list read from AgentInfo.json on the first launch and then reused for this
        /// resolver's lifetime; it stays null while the file cannot be read, so later calls read it
        /// again.
        /// </summary>
        private ExternalAgentInfo SacAgentInformation { get; set; }
        private const string SacAgentListResourceName = "AgentInfo.json";
        private IServiceWindowLauncher ProcessLauncher { get; set; }
        /// <summary>
        /// Used as a pass count rather than as seconds: with 30, GetExternalPluginInternal makes 31
        /// passes, each waiting up to 2 seconds, so the wait lasts about 62 seconds at most.
        /// </summary>
        private byte MaximumWaitingTimeInSec { get; set; } = 30;

        private IAgentCertificateValidator CertificateValidator { get; set; }
        /// <summary>
        /// Created for each wait in GetExternalPlugin and disposed and cleared in its finally
        /// block; GetExternalPluginInternal waits on it between polls.
        /// </summary>
        private AutoResetEvent PluginSearchEventListner { get; set; }

        /// <summary>
        /// Static, so all resolver instances share one lock; UpdateDynamicProperty takes it again
        /// while GetExternalPlugin already holds it, which works because Monitor locks are
        /// re-entrant on the same thread.
        /// </summary>
        private static object _syncObject = new object();

        /// <summary>
        /// Keys are requested plugin types; a null value means the plugin is still awaited, and
        /// OnExternalPluginStarted replaces it with a started plugin that implements that type.
        /// </summary>
        private ConcurrentDictionary<Type, IFrameworkPlugin> RequestedExternalPlugins { get; set; }

        public PluginResolver()
        {
            RequestedExternalPlugins = new ConcurrentDictionary<Type, IFrameworkPlugin>();
            // Collaborators come from the static container instead of constructor parameters; both
            // are transient registrations, so this resolver gets its own instances.
            ProcessLauncher = (IServiceWindowLauncher)Agent.ServiceRegistry.ServiceRegistryDependencyResolver.Container.GetService(typeof(IServiceWindowLauncher));
            CertificateValidator = (IAgentCertificateValidator)Agent.ServiceRegistry.ServiceRegistryDependencyResolver.Container.GetService(typeof(IAgentCertificateValidator));
        }

        #region IPluginResolver Members
        /// <summary>
        /// Looks only in the current process; a null agent or type, a missing plugin manager, or no
        /// match all return null, with an error logged for the first and last cases.
        /// </summary>
        public IFrameworkPlugin GetInternalPlugin(IAgent agent, Type requestedPluginType)
        {
            if (agent == null || requestedPluginType == null)
            {
                Logger.Error("agent or requested plug-in type is null");
                return null;
            }
            IFrameworkPlugin searchedPlugin = agent.PluginManager?.FindPluginByType(requestedPluginType, PluginResolution.CurrentProcess);
            if (searchedPlugin == null)
            {
                Logger.Error($"Received plug-in as null from FindPluginByType call - {requestedPluginType}");
                return null;
            }
            return searchedPlugin;
        }

        public IFrameworkPlugin GetExternalPlugin(IAgent agent, Type requestedPluginType, EServiceType sourceServiceType = EServiceType.NONE)
        {
            // All external searches run one at a time across every caller, so a slow agent start
            // delays other requests for the whole wait.
            lock (_syncObject)
            {
                IFrameworkPlugin searchedPlugin = null;
                try
                {
                    if (agent == null || agent.PluginManager == null || requestedPluginType == null) { return null; }
                    #region Adding Requested Plugin into RequestedExternalPlugins queue
                    // TryAdd leaves an existing entry untouched; the null value marks the type as
                    // awaited for the start event handler.
                    RequestedExternalPlugins.TryAdd(requestedPluginType, null);
                    #endregion

                    #region Launch agent process
                    if (!LoadAgentProcess(agent, requestedPluginType))
                    {
                        Logger.Error($"Error occurred while loading the external agent process for the plugin type {requestedPluginType}");
                        return null;
                    }
                    #endregion

                    #region Search plugin
                    Logger.Debug($"Trying to load the plugin {requestedPluginType}");
                    // Subscribing before the first lookup means a plugin that starts between this
                    // lookup and the wait still reaches RequestedExternalPlugins.
                    agent.PluginManager.PluginsStarted += OnExternalPluginStarted;
                    searchedPlugin = agent.PluginManager.FindPluginByType(requestedPluginType, PluginResolution.AllAgents);
                    if (IsPluginValid(ref searchedPlugin))
                    {
                        return searchedPlugin;
                    }
                    else
                    {
                        // Waiting for plug-in to be loaded since the service might take few seconds to get initialized
                        PluginSearchEventListner = new AutoResetEvent(false);
                        // searchedPlugin is null at this point because IsPluginValid cleared it,
                        // so the loop depends on the handler filling the dictionary entry.
                        searchedPlugin = GetExternalPluginInternal(MaximumWaitingTimeInSec, searchedPlugin, requestedPluginType);
                        if (IsPluginValid(ref searchedPlugin))
                        {
                            return searchedPlugin;
                        }
                    }
                    // After the wait, the handler is removed and one last direct lookup picks up a
                    // plugin that became running without its entry being filled.
                    agent.PluginManager.PluginsStarted -= OnExternalPluginStarted;
                    Logger.Warning($"Try and load Searched plugin {requestedPluginType} after event subscription");
                    searchedPlugin = agent.PluginManager.FindPluginByType(requestedPluginType, PluginResolution.AllAgents);
                    if (IsPluginValid(ref searchedPlugin))
                    {
                        return searchedPlugin;
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    Logger.Error("Failed to search plugin: " + ex.Message);
                }
                finally
                {
                    // Removing the handler again has no effect if it is already removed; this also
                    // covers the early returns and exceptions that skip the earlier removal.
                    if (agent?.PluginManager != null)
                    {
                        agent.PluginManager.PluginsStarted -= OnExternalPluginStarted;
                    }
                    if (requestedPluginType != null)
                    {
                        // Dropping the entry lets a later request for the same type start again
                        // from a fresh null placeholder.
                        RequestedExternalPlugins.TryRemove(requestedPluginType, out IFrameworkPlugin fPlugin);
                    }
                    PluginSearchEventListner?.Dispose();
                    PluginSearchEventListner = null;
                    Logger.Info($"Loaded the Searched plugin {requestedPluginType} successfully- {searchedPlugin != null}");
                    #region Update dynamic Property
                    // Only a successful search with a named source service is recorded; the
                    // default NONE skips it.
                    if (sourceServiceType != EServiceType.NONE && searchedPlugin != null && agent != null)
                    {
                        UpdateDynamicProperty(agent, sourceServiceType, requestedPluginType);
                    }
                    #endregion
                }

                return searchedPlugin;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each pass first tests the plugin passed in, then the dictionary entry the start handler
        /// may have filled, then waits up to 2 seconds on PluginSearchEventListner. If that event
        /// is null, the passes run back to back without waiting. Returns null when nothing valid
        /// appears, because IsPluginValid clears any reference it rejects.
        /// </summary>
        public IFrameworkPlugin GetExternalPluginInternal(byte waitingTime, IFrameworkPlugin searchedPlugin, Type requestedPluginType)
        {
            for (int i = 0; i <= waitingTime; i++)
            {
                if (IsPluginValid(ref searchedPlugin))
                {
                    return searchedPlugin;
                }
                if (RequestedExternalPlugins.TryGetValue(requestedPluginType, out IFrameworkPlugin fPlugin) && IsPluginValid(ref fPlugin))
                {
                    return fPlugin;
                }
                PluginSearchEventListner?.WaitOne(TimeSpan.FromSeconds(2));
            }
            return searchedPlugin;
        }

        /// <summary>
        /// For each started plugin, the first awaited key found among the plugin's interfaces
        /// receives that plugin. TryUpdate only replaces a null value, so an entry that has been
        /// filled once is kept. The loop stops early once no key is still null.
        /// </summary>
        private void OnExternalPluginStarted(object sender, PluginsStartedEventArgs pluginStartedEventArgs)
        {
            Logger.Debug("OnExternalPluginStarted event got triggered");
            foreach (var plugin in pluginStartedEventArgs.ChangedPlugins)
            {
                Type[] pluginInterfaces = plugin.GetType().GetInterfaces();
                var requestedPlugin = RequestedExternalPlugins.FirstOrDefault(x => pluginInterfaces.Length != 0 && pluginInterfaces.Contains(x.Key));
                // FirstOrDefault over the dictionary yields a default pair with a null Key when
                // nothing matches, which is why Key is tested.
                if (requestedPlugin.Key != null)
                {
                    RequestedExternalPlugins.TryUpdate(requestedPlugin.Key, plugin, null);
                    if (!RequestedExternalPlugins.Any(x => x.Value == null))
                    {
                        Logger.Debug("OnExternalPluginStarted - no new requested external plugins to load - setting the event listner");
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Valid only if the plugin supports condition notification and its current condition is
        /// PluginRunningCondition. Anything else, including null, is reset to null through the ref,
        /// so callers can return the variable as the failure result. The async condition call is
        /// waited on synchronously.
        /// </summary>
        private static bool IsPluginValid(ref IFrameworkPlugin sacPlugin)
        {
            bool isEnabledPlugin = false;
            if (sacPlugin is IFrameworkPluginConditionNotification interrogationPlugin)
            {
                isEnabledPlugin = interrogationPlugin.CurrentConditionAsync().ConfigureAwait(true).GetAwaiter().GetResult() is PluginRunningCondition;
            }
            if (!isEnabledPlugin)
            {
                sacPlugin = null;
            }
            return isEnabledPlugin;
        }

        private bool LoadAgentProcess(IAgent agent, Type requestedPluginType)
        {
            if (SacAgentInformation == null)
            {
                //read external Agent info file for the first time.
                SacAgentInformation = GetSacAgentInformation(SacAgentListResourceName);
            }

            // Picks the first configured agent whose plugin list contains the type's simple name,
            // so same-named types from different namespaces match the same entry.
            var requiredSacAgent = SacAgentInformation.SacAgents.FirstOrDefault(x => x.Plugins.Contains(requestedPluginType.Name));
            if (requiredSacAgent == null)
            {
                Logger.Error("Agent information not found in Configuration for : " + requestedPluginType.Name);
                return false;
            }

            string agentExePath = string.Empty;
            // Internal agents are named relative to the folder of this assembly; external agents
            // use AgentName unchanged as the path.
            if (!requiredSacAgent.IsExternalAgent)
            {
                agentExePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), requiredSacAgent.AgentName);
            }
            else
            {
                agentExePath = requiredSacAgent.AgentName;
            }

            if (!File.Exists(agentExePath))
            {
                Logger.Error("Agent Path not found for: " + requestedPluginType.Name + ", Agent Path : " + agentExePath);
                return false;
            }

            // The signature is checked before the running test, so an invalid file fails even when
            // a process from that path is already running.
            if (!CertificateValidator.ValidateFileCertificate(agentExePath))
            {
                Logger.Error($"Agent process signature is not valid for: {requestedPluginType.Name}, Agent Path : {requiredSacAgent.AgentName} ");
                return false;
            }

            var isRunning = IsRunningProcessIsSameAsAgentProcess(agentExePath);
            Logger.Info($"{requiredSacAgent.AgentId}, running status : {isRunning}");

            // A running process from the same path counts as loaded, and no second instance is
            // started.
            if (isRunning)
            {
                return true;
            }
            return LaunchAgentProcess(agent, requiredSacAgent, agentExePath);
        }

        private bool LaunchAgentProcess(IAgent agent, ExternalAgent requiredSacAgent, string agentExePath)
        {
            if (requiredSacAgent.IsExternalAgent)
            {
                // External agents are started through the sub-agent control plugin, which must
                // itself be running.
                var subAgent = agent.PluginManager?.FindPluginByType(typeof(ISubAgentControl), PluginResolution.AllAgents);
                if (subAgent == null || !IsPluginValid(ref subAgent))
                {
                    Logger.Error($"ISubAgentControl plugin load failed , hence not launching {requiredSacAgent.AgentId}");
                    return false;
                }
                // new Guid throws on a malformed AgentGuid; the catch turns that, like any start
                // failure, into false.
                try
                {
                    (subAgent as ISubAgentControl).StartSubAgentAsync(new Guid(requiredSacAgent.AgentGuid)).ConfigureAwait(false).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    Logger.Error($"StartSubAgentAsync call failed with exception - {ex.Message}, hence not launching {requiredSacAgent.AgentId}");
                    return false;
                }
                return true;
            }
            // Other agents are started directly with the runas verb, and only a result of 0 counts
            // as success.
            int result = ProcessLauncher.StartProcess(agentExePath, string.Empty, false, "runas");
            Logger.Info($"Sub agent - {requiredSacAgent.AgentId} - launched successfully - {result == 0}");
            return result == 0;
        }

        /// <summary>
        /// Matches by process name first, then by full main-module path ignoring case: for Foo.exe
        /// it lists processes named Foo and returns true only if one of them runs that exact
        /// executable.
        /// </summary>
        private static bool IsRunningProcessIsSameAsAgentProcess(string agentPathtobeCheck)
        {
            Process[] sameNameProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(agentPathtobeCheck));
            bool isRunning = false;
            foreach (Process process in sameNameProcesses)
            {
                // MainModule throws for a process this one cannot inspect, such as one of another
                // account or a protected one; it is skipped and the rest are still checked.
                string processPath;
                try
                {
                    processPath = process.MainModule?.FileName;
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    continue;
                }
                if ((!string.IsNullOrWhiteSpace(processPath)) && processPath.Equals(agentPathtobeCheck, StringComparison.InvariantCultureIgnoreCase))
                {
                    isRunning = true;
                    break;
                }                
            }
            return isRunning;
        }

        /// <summary>
        /// A relative name such as AgentInfo.json is resolved against the current working
        /// directory. Returns null when the file is missing or fails IsValidFilePath; malformed
        /// JSON makes the deserializer throw to the caller.
        /// </summary>
        private static ExternalAgentInfo GetSacAgentInformation(string filePath)
        {
            if (!File.Exists(filePath) || !filePath.IsValidFilePath())
            {
                return null;
            }
            using StreamReader sr = new StreamReader(filePath);
            string agentInformationFileContent = sr.ReadToEnd().Trim();
            var jsonSerilaizationOptions = JsonSerializerOptionsUtility.JsonSerializeOverLoadedConverterOptions();
            return JsonSerializer.Deserialize<ExternalAgentInfo>(agentInformationFileContent, jsonSerilaizationOptions);
        }

        /// <summary>
        /// Appends the source service and plugin type to the agent's ExternalPluginsLoaded list and
        /// writes the list back, so repeated loads add repeated pairs. A stored value of another
        /// type fails the cast and is only logged, like any other error.
        /// </summary>
        private void UpdateDynamicProperty(IAgent agent, EServiceType sourceServiceType, Type requestedPluginType)
        {
            try
            {
                lock (_syncObject)
                {
                    List<KeyValuePair<EServiceType, Type>> dynamicProperty = (List<KeyValuePair<EServiceType, Type>>)agent.DynamicValueGet("ExternalPluginsLoaded");
                    if (dynamicProperty == null)
                    {
                        dynamicProperty = new List<KeyValuePair<EServiceType, Type>>();
                    }
                    dynamicProperty.Add(new KeyValuePair<EServiceType, Type>(sourceServiceType, requestedPluginType));
                    agent.DynamicValueSet("ExternalPluginsLoaded", dynamicProperty);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured during UpdateDynamicProperty : " + ex.Message + " ");
                Logger.Debug("Error occured during UpdateDynamicProperty : " + ex.StackTrace + " ");
            }
        }
        #endregion
    }
}
