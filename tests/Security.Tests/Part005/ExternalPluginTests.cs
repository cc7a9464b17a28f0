using System.Text.Json;
using Stubs.AgentHost;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Common.PluginConditions;
using Torritix.DordeTor.Client.Contracts;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.ServiceRegistry;
using Xunit;

namespace Security.Tests.Part005
{
    /// <summary>PluginResolver reads AgentInfo.json from the working directory and tells its refusals
    /// only in the agent's log: these tests move both, so they run alone.</summary>
    [CollectionDefinition("Part005 working directory", DisableParallelization = true)]
    public class WorkingDirectoryCollection
    {
    }

    [Collection("Part005 working directory")]
    public class ExternalPluginTests
    {
        private static readonly string AssemblyFolder = Path.GetDirectoryName(typeof(PluginResolver).Assembly.Location);

        /// <summary>Runs the call in the working directory given, returning the log lines it wrote.</summary>
        private static string InFolderWithLog(string folder, Action call)
        {
            string previousFolder = Directory.GetCurrentDirectory();
            string previousLog = LogManager.LogFilePath;
            string log = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                Directory.SetCurrentDirectory(folder);
                LogManager.LogFilePath = log;
                call();
            }
            finally
            {
                LogManager.LogFilePath = previousLog;
                Directory.SetCurrentDirectory(previousFolder);
            }

            string text = File.ReadAllText(log);
            File.Delete(log);
            return text;
        }

        /// <summary>A working directory holding an AgentInfo.json that lists one agent for IHelperService.</summary>
        private static string FolderWithAgentList(string agentName, bool isExternal, Guid agentId)
        {
            string folder = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var agent = new { AgentId = "DordeTorSubAgentService", AgentName = agentName, AgentGuid = agentId.ToString("B"), IsExternalAgent = isExternal, Plugins = new[] { nameof(IHelperService) } };
            File.WriteAllText(Path.Combine(folder, "AgentInfo.json"), JsonSerializer.Serialize(new { SacAgents = new[] { agent } }));
            return folder;
        }

        [Fact]
        public void GetExternalPlugin_FindsTheAgentOfAPluginInTheShippedAgentList_AndRefusesAPluginNoAgentHosts()
        {
            var host = new AgentHost();
            IFrameworkPlugin known = null, unknown = null;

            string log = InFolderWithLog(AssemblyFolder, () =>
            {
                var resolver = new PluginResolver();
                known = resolver.GetExternalPlugin(host, typeof(ICentralDataStore));
                unknown = resolver.GetExternalPlugin(host, typeof(IHelperService));
            });

            Assert.Null(known);
            Assert.Null(unknown);
            Assert.Contains("Agent Path not found for: ICentralDataStore, Agent Path : " + Path.Combine(AssemblyFolder, "DordeTorServiceSubAgent.exe"), log);
            Assert.Contains("Agent information not found in Configuration for : IHelperService", log);
        }

        [Fact]
        public void GetExternalPlugin_LooksForAnAgentBesideTheAssemblyWhateverTheWorkingDirectory()
        {
            string agentName = "p005-helper-" + Guid.NewGuid().ToString("N") + ".exe";
            string folder = FolderWithAgentList(agentName, false, Guid.NewGuid());
            string agentFile = Path.Combine(AssemblyFolder, agentName);
            File.WriteAllBytes(agentFile, new byte[] { 0x4D, 0x5A });
            try
            {
                string log = InFolderWithLog(folder, () => Assert.Null(new PluginResolver().GetExternalPlugin(new AgentHost(), typeof(IHelperService))));

                Assert.DoesNotContain("Agent Path not found", log);
                Assert.Contains("Agent process signature is not valid for: IHelperService", log);
            }
            finally
            {
                File.Delete(agentFile);
                Directory.Delete(folder, true);
            }
        }

        [WindowsFact("the helper agent's signature is checked with WinVerifyTrust")]
        public void GetExternalPlugin_StartsTheHelperAgentAndResolvesItsPlugin()
        {
            var agentId = Guid.NewGuid();
            string agentFile = Path.Combine(Path.GetTempPath(), "p005-helper-" + Guid.NewGuid().ToString("N") + ".exe");
            File.Copy(Environment.ProcessPath, agentFile);
            string folder = FolderWithAgentList(agentFile, true, agentId);
            var host = new AgentHost();
            var plugin = new ConditionPlugin(new PluginRunningCondition());
            host.Plugins.Add(new SubAgentControl(host.Plugins));
            host.Plugins.AddSubAgent(agentId, plugin);
            object found = null;
            try
            {
                InFolderWithLog(folder, () => found = ((IPluginResolver)new PluginResolver()).GetExternalPlugin(host, typeof(IHelperService)));
            }
            finally
            {
                File.Delete(agentFile);
                Directory.Delete(folder, true);
            }

            Assert.Same(plugin, found);
            var loaded = (List<KeyValuePair<EServiceType, Type>>)host.DynamicValueGet("ExternalPluginsLoaded");
            Assert.Equal(new KeyValuePair<EServiceType, Type>(EServiceType.Sac, typeof(IHelperService)), Assert.Single(loaded));
        }
    }
}
