/*
 * Builds one shared dependency container for the client's helper services on first access and
 * returns that same provider on every later access. The lock ensures concurrent first callers
 * register the services and build the provider only once. Transient entries give a new instance
 * per request, while the plugin resolver and certificate utility are created once per provider.
 */
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.ServiceRegistry;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Torritix.DordeTor.Client.Agent.ServiceRegistry
{
    public static class ServiceRegistryDependencyResolver
    {
        private static ServiceCollection ServiceRegistryCollections { get; set; } = new ServiceCollection();
        private static IServiceProvider _serviceProvider = null;
        public static IServiceProvider Container
        {
            get
            {
                lock (_syncObject)
                {
                    if (_serviceProvider != null)
                    {                        
                        return _serviceProvider;
                    }

                    //Dll imports
                    ServiceRegistryCollections.AddTransient<IDllImports, DllImports>();
                    
                    //ProcessLauncher
                    ServiceRegistryCollections.AddTransient<IServiceWindowLauncher, ServiceWindowLauncher>();

                    ServiceRegistryCollections.AddTransient<IAgentCertificateValidator, AgentCertificateValidator>();

                    // PluginResolver reads Container in its own constructor; by the time it is
                    // resolved, _serviceProvider is already set, so those reads return the built
                    // provider.
                    ServiceRegistryCollections.AddSingleton<IPluginResolver, PluginResolver>();

                    // Certificate Utility Methods
                    ServiceRegistryCollections.AddSingleton<ICertificateUtility, CertificateUtility>();

                    _serviceProvider = ServiceRegistryCollections.BuildServiceProvider();
                    return _serviceProvider;
                }
            }
        }
        private static object _syncObject = new Object();
    }
}
