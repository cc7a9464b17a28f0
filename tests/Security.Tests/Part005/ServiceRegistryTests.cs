using Stubs.AgentHost;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Common.PluginConditions;
using Torritix.DordeTor.Client.Agent.ServiceRegistry;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.ServiceRegistry;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Xunit;

namespace Security.Tests.Part005
{
    /// <summary>A plug-in contract of the tests.</summary>
    public interface IHelperService
    {
    }

    public interface IOtherService
    {
    }

    /// <summary>A plug-in reporting the condition it is given.</summary>
    public sealed class ConditionPlugin : IFrameworkPlugin, IFrameworkPluginConditionNotification, IHelperService, IOtherService
    {
        private readonly PluginCondition _condition;

        public ConditionPlugin(PluginCondition condition) => _condition = condition;

        public Task<PluginCondition> CurrentConditionAsync() => Task.FromResult(_condition);
    }

    public sealed class PlainPlugin : IFrameworkPlugin, IHelperService
    {
    }

    public class ServiceRegistryTests
    {
        [Fact]
        public void GetInternalPlugin_FindsAPluginOfThisProcessOnly()
        {
            var host = new AgentHost();
            var local = new PlainPlugin();
            var subAgent = Guid.NewGuid();
            host.Plugins.Add(local);
            host.Plugins.AddSubAgent(subAgent, new ConditionPlugin(new PluginRunningCondition()));
            host.Plugins.StartSubAgent(subAgent);
            var resolver = new PluginResolver();

            Assert.Same(local, resolver.GetInternalPlugin(host, typeof(IHelperService)));
            Assert.Null(resolver.GetInternalPlugin(host, typeof(IOtherService)));
            Assert.Null(resolver.GetInternalPlugin(null, typeof(IHelperService)));
        }

        [Fact]
        public void GetExternalPluginInternal_TakesOnlyAPluginThatReportsRunning()
        {
            var resolver = new PluginResolver();
            var running = new ConditionPlugin(new PluginRunningCondition());

            Assert.Same(running, resolver.GetExternalPluginInternal(0, running, typeof(IHelperService)));
            Assert.Null(resolver.GetExternalPluginInternal(0, new ConditionPlugin(new PluginCondition()), typeof(IHelperService)));
            Assert.Null(resolver.GetExternalPluginInternal(0, new PlainPlugin(), typeof(IHelperService)));
        }

        [Fact]
        public void Container_ResolvesWhatItRegisters_TheResolverOnce()
        {
            IServiceProvider container = ServiceRegistryDependencyResolver.Container;

            Assert.IsType<PluginResolver>(container.GetService(typeof(IPluginResolver)));
            Assert.Same(container.GetService(typeof(IPluginResolver)), container.GetService(typeof(IPluginResolver)));
            Assert.IsType<ServiceWindowLauncher>(container.GetService(typeof(IServiceWindowLauncher)));
            Assert.IsType<AgentCertificateValidator>(container.GetService(typeof(IAgentCertificateValidator)));
            Assert.IsType<DllImports>(container.GetService(typeof(IDllImports)));
            Assert.IsType<CertificateUtility>(container.GetService(typeof(ICertificateUtility)));
            Assert.Same(container, ServiceRegistryDependencyResolver.Container);
        }

        [WindowsFact("the signature check is WinVerifyTrust")]
        public void AgentCertificateValidator_TakesASignedAgentOnly()
        {
            string unsigned = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N") + ".exe");
            File.WriteAllBytes(unsigned, new byte[] { 0x4D, 0x5A });
            try
            {
                var validator = new AgentCertificateValidator(new CertificateUtility());

                Assert.True(validator.ValidateFileCertificate(Environment.ProcessPath));
                Assert.False(validator.ValidateFileCertificate(unsigned));
            }
            finally
            {
                File.Delete(unsigned);
            }
        }
    }
}
