using Torritix.DordeTor.Client.ServiceRegistry.ExtenalAgentModel;
using System;

namespace Torritix.DordeTor.Client.ServiceRegistry
{
    /// <summary>
    /// This class defines constants to identify the plugins exported by any agent, example: ServiceAgent, HWDiagoAgent etc.
    /// Define all Guids here as a const string for Plugins and Agents in SA-Specific manner with its controlled-agent listed below.
    /// There are a lot of independent agents like Hardware Diag Agent, BDBAgent 
    /// get their plugins and other controlled agents names or GUIDs as below, added for future reference.
    /// Plugin Creation Categories (PCC) is given for grouping plugins.
    /// </summary>
    public class PluginsInformation
    {
        /// <summary>
        /// Plugin signer signature thumbprint.
        /// We have two plugin signer certificate thumbprints have to add both thumbprint here.
        /// </summary>
        public static byte[][] CertificateHash => new byte[][] { 
            // Main Plugin Signer(Old Plugin Signer)
            new byte[] { 33, 223, 205, 149, 73, 35, 105, 106, 85, 72, 232, 81, 255, 37, 99, 112, 149, 107, 9, 224 },
            // Client Plugin Signer(New Plugin signer)
            new byte[] { 153, 147, 63, 72, 108, 147, 250, 57, 234, 31, 107, 157, 13, 92, 149, 168, 197, 5, 17, 233 } };

        /// <summary>
        /// Reusable plugin information
        /// </summary>
        public class BasePluginInfo
        {
            // Company name. PCC: 1.2.19 Publisher
            public const string PublisherCompany = "Torritix Inc.";

            // Company web. PCC: 1.2.2 Product URL
            public const string PublisherWebsite = "https://vendor.example";

            // Support assistant. PCC: 1.2.19 Publisher
            public const string PublisherSupport = "DordeTor Client";

            /// <summary>
            /// The protected constructor keeps BasePluginInfo from being created from outside while
            /// every nested Plugin class can still derive from it. The Plugin classes inherit the
            /// three publisher constants, so a change here applies to every plugin at once.
            /// </summary>
            protected BasePluginInfo()
            {
            }
        }

        /// <summary>
        /// Hardware Diagnostic Plugin related entities.
        /// </summary>
        public class HardwareDiagAgent
        {
            // GUID
            public const string AgentGuid = "{58821586-DA81-4804-8E72-F31E88AC311E}";
            /// <summary>
            /// This is the mutex id for this agent's user process and must stay distinct from the
            /// AgentGuid above and from the mutex ids of the other agents in this file.
            /// </summary>
            public const string UserProcessMutexGuid = "{a79debe1-fafc-41b6-a162-afd763538c0e}";

            // Hardware Diagnostics Plugin Service Name
            public const string ServiceName = "DordeTorHardwareDiagnosticsSubAgent";

            /// <summary>
            /// With this protected constructor, HardwareDiagAgent is used only as a base class.
            /// Deriving HardwareDiagPluginInfo from it gives that class these agent constants,
            /// which makes this the host agent of the hardware diagnostic plugin.
            /// </summary>
            protected HardwareDiagAgent()
            {
            }
        }

        /// <summary>
        /// Hardware Diagnostic Plugin related details.
        /// </summary>
        public class HardwareDiagPluginInfo : PluginsInformation.HardwareDiagAgent
        {
            // PCC, 4.1
            /// <summary>
            /// HardwareDiag Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "HardwareDiag plugin";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // Hardware diagnostic plugin guid. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{6AA494DC-D9D7-431C-9C1B-E762738B50B1}";
                // Hardware Diagnostic plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Hardware diagnostic plugin";
            }
        }
        /// <summary>
        /// Every plugin class that derives from ServiceAgent inherits its AgentGuid,
        /// UserProcessMutexGuid, ServiceName and ProductName, so this plugin's host agent is
        /// reached through the derived class, for example CentralDataStoreInfo.AgentGuid, with no
        /// agent constants of its own to keep in step.
        /// </summary>
        public class CentralDataStoreInfo : PluginsInformation.ServiceAgent
        {
            /// <summary>
            /// CentralDataStore module.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // CentralDataStore Plugin.
                public const string PluginName = "CentralDataStore";
                //Unique ID of CentralDataStore Plugin.
                public const string PluginId = "{7c9e6679-7425-40de-944b-e07fc1f90ae7}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // CentralDataStore plugin description. PCC: 1.2.13 File Description. CentralDataStore Plugin
                public const string PluginDescription = "CentralDataStore Plugin";

                // CentralDataStore dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.CentralDataStore.dll";
            }
        }
        /// <summary>
        /// Policy manager is hosted by ServiceAgent as well, so it shares that agent's GUID, mutex
        /// and service name with the other ServiceAgent-derived plugins.
        /// </summary>
        public class PolicyManagerInfo : PluginsInformation.ServiceAgent
        {
            /// <summary>
            /// Policy manager module containing all policy and config module.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Policy manager. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "DordeTorPolicyManager Plugin";

                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Policy manager. PCC: 1.2.13 File Description
                public const string PluginDescription = "DordeTorPolicyManger to support policy and config related feature in DordeTor.";

                // Policy manager dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Policy.dll";

                // GUID for this plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{90fc112c-d4d6-48f7-8388-17bd13e16a38}";
            }
        }
        /// <summary>
        /// Warranty is hosted by ServiceAgent. Its library file name says Entitlements and not
        /// Warranty, so any lookup by file name has to use WildCard exactly as written.
        /// </summary>
        public class WarrantyInfo : PluginsInformation.ServiceAgent
        {
            /// <summary>
            ///  Warranty plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Warranty plugin.
                public const string PluginName = "Warranty Plugin";
                //Unique ID of Warranty Plugin.
                public const string PluginId = "{fbe3f4b8-4ca0-45ee-bfc4-042defafa9cc}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Warranty plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "DordeTorWarranty Plugin to get warranty Details";

                // Warranty dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Entitlements.dll";
            }
        }
        /// <summary>
        /// UIAgent is one of the few plugins that also carry a PluginApiVersion next to Version.
        /// </summary>
        public class UiAgentPluginInfo : PluginsInformation.ServiceAgent
        {
            /// <summary>
            /// UIAgent plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // UIAgent plugin.
                public const string PluginName = "UIAgent Plugin";
                //Unique ID of UIAgent Plugin.
                public const string PluginId = "{73bc2b08-24b1-4c6b-b4fc-2fe2d110ae84}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Plugin API version. PCC: 1.2.25 Version Number.
                public const string PluginApiVersion = "1.0";

                // UIAgent plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "UIAgent Plugin for DordeTor.";

                // UIAgent dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.UICore.dll";
            }
        }
        /// <summary>
        /// Controller is hosted by ServiceAgent like the classes above it.
        /// </summary>
        public class ControllerPluginInfo : PluginsInformation.ServiceAgent
        {
            /// <summary>
            /// Controller plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Controller plugin.
                public const string PluginName = "Controller Plugin";
                //Unique ID of Controller Plugin.
                public const string PluginId = "{d7c3f6c3-720f-4f8e-b6b9-0e30c47e4b87}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Controller plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Controller Plugin for DordeTor";

                // Controller dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Controller.dll";
            }
        }

        /// <summary>
        /// Reusable general constants for a service/process.
        /// </summary>
        public class ServiceAgent
        {
            // GUID
            public const string AgentGuid = "{01a3cdfe-8914-45a1-9da7-afb32896dee7}";
            /// <summary>
            /// This mutex id is shared by every plugin-info class that derives from ServiceAgent,
            /// because they all inherit this one constant.
            /// </summary>
            public const string UserProcessMutexGuid = "{742bb425-9c8e-4d77-a051-39ce353bc6a8}";

            // PCC: 4.16 Service Name.
            public const string ServiceName = "DordeTorServiceSubAgent";

            // PCC: 4.18 Product name
            public const string ProductName = "DordeTorServiceSubAgent";

            /// <summary>
            /// The protected constructor makes ServiceAgent a base for plugin-info classes only.
            /// Its constants are what connect each derived plugin to this shared sub-agent service.
            /// </summary>
            protected ServiceAgent()
            {
            }
        }

        /// <summary>
        /// Information about agent(services) acting as plugin provider.
        /// ServiceAgent
        /// </summary>
        public class RegistrationInfo : ServiceAgent
        {
            // PCC, 4.7
            /// <summary>
            /// Registration plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Registration plugin. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "Registration Plugin";

                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Registration plugin. PCC: 1.2.13 File Description
                public const string PluginDescription = "User registration, de-registration, get contact information or update contact";

                // Registration dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Registration.dll";

                // GUID for this plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{120ac668-64cc-4ff5-9531-ce66a31aaed4}";
            }
        }

        /// <summary>
        /// Information about SiteConfiguration plugin.
        /// ServiceAgent
        /// </summary>
        public class SiteConfigurationPluginInfo : ServiceAgent
        {
            /// <summary>
            /// Commercial site onBoarding Plugin
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // OnBoardingPlugin. 
                public const string PluginName = "Site Configuration Plugin";
                //Unique ID of OnBoarding Plugin.
                public const string PluginId = "{7520c881-24ca-4299-9aeb-c23cd5dbba5b}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // OnBoarding plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Site Configuration for Commercial.";

                // OnBoarding plugin dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.SiteConfiguration.dll";
            }
        }

        /// <summary>
        /// Information About MyAccount plugin.
        /// ServiceAgent
        /// </summary>
        public class MyAccountInfo : ServiceAgent
        {
            /// <summary>
            /// Myaccount token data retreive Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Myaccount plugin.PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "MyAccount Plugin";
                //Unique ID of Myaccount Plugin.
                public const string PluginId = "{2cf927b4-66b1-43e0-b519-ef47cd77ab05}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Myaccount plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Get Myaccount Token Details";

                // Myaccount plugin dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.MyAccount.dll";
            }
        }

        /// <summary>
        /// SharedPlugin related information for all PCC.
        /// ServiceAgent
        /// </summary>
        public class SharedPluginInfo : ServiceAgent
        {
            /// <summary>
            /// This is for sharing data across plugins.
            /// For example, validation results of agents will be added in the plugin, which can be used by any other plugins.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Shared plugin. 
                public const string PluginName = "Shared Plugin";
                //Unique ID of SharedPlugin.
                public const string PluginId = "{7c6c3089-0da1-4e09-aa4f-c4824c90cd73}";

                // Plugin version.
                public const string Version = "1.0";

                // Shared plugin description.
                public const string PluginDescription = "Plugin shared across other plugins";

                // dll.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Shared.dll";
            }
        }
        /// <summary>
        /// This class contians details of FileUpload plugin.
        /// </summary>
        public class FileUploadPluginInfo : ServiceAgent
        {
            /// <summary>
            /// FileUpload Plugin Details.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "FileUpload";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{54164536-ae16-404e-a2a2-7c655b81fa3b}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // PCC: 1.2.13 File Description
                public const string PluginDescription = "FileUpload Plugin";
                // PCC: 1.2.25 Version Number.
                public const string PluginApiVersion = "1.0";
                // dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.FileUploads.dll";
            }
        }   
               
        /// <summary>
        /// This class contians details of BootStrapper plugin.
        /// </summary>
        public class BootStrapperPluginInfo : ServiceAgent
        {
            /// <summary>
            /// BootStrapper Plugin Details.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "BootStrapper";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{679b4f31-da42-4aae-82a5-b03f9140b115}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // PCC: 1.2.13 File Description
                public const string PluginDescription = "BootStrapper Plugin";
                // PCC: 1.2.25 Version Number.
                public const string PluginApiVersion = "1.0";
                // dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.BootStrapper.dll";
            }
        }

        /// <summary>
        /// OsRecovery Plugin related details.
        /// </summary>
        public class OsRecoveryPluginInfo
        {   
            /// <summary>
            /// OsRecovery Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "OsRecovery Plugin";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // OsRecovery plugin guid. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{f7819f01-0dee-4ec6-8ef7-b3712dbe900e}";
                // OsRecovery plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "OsRecovery Plugin for DordeTor";
            }
            /// <summary>
            /// This agent block is a nested static class and not a base class, unlike ServiceAgent
            /// and HardwareDiagAgent, because OsRecoveryPluginInfo derives from nothing. Its
            /// constants are reached as OsRecoveryPluginInfo.Agent.AgentGuid, not through the
            /// plugin-info class itself.
            /// </summary>
            public static class Agent
            {
                // GUID
                public const string AgentGuid = "{703edd5a-6fa7-4e53-b69f-14c42a243bc7}";
                /// <summary>
                /// Each agent in this file has its own mutex GUID next to its agent GUID. Two
                /// agents given the same value would share one named mutex.
                /// </summary>
                public const string UserProcessMutexGuid = "{56510ef0-ac2c-4e0e-ac90-263133bac874}";

                // OsRecovery Service Name
                public const string ServiceName = "DordeTorOsRecoverySubAgent";
            }
        }

        /// <summary>
        /// Service Configuration for MSP users - Commercial Feature
        /// </summary>
        public class ServiceConfigurationMspPluginInfo : ServiceAgent
        {
            /// <summary>
            /// ServiceConfigurationMsp Plugin Details.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                /// <summary>
                /// Unlike most plugins here, this one has no PCC annotations, but its members carry
                /// the same meanings: friendly name, unique id, product version, description, API
                /// version and library file name.
                /// </summary>
                public const string PluginName = "ServiceConfigurationMsp";
                /// <summary>
                /// This is the ServiceConfigurationMsp plugin's unique id.
                /// </summary>
                public const string PluginId = "{d4375dba-9fb3-41a6-9cd7-a62ad3ee33d5}";
                /// <summary>
                /// This is the ServiceConfigurationMsp product version.
                /// </summary>
                public const string Version = "1.0";
                /// <summary>
                /// This is the ServiceConfigurationMsp description.
                /// </summary>
                public const string PluginDescription = "ServiceConfigurationMsp Plugin";
                /// <summary>
                /// This is the ServiceConfigurationMsp plugin API version.
                /// </summary>
                public const string PluginApiVersion = "1.0";
                /// <summary>
                /// WildCard holds the plugin's library file name. Here it is ServiceMsp.dll, which
                /// does not match the plugin name, so a search has to use this exact value.
                /// </summary>
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.ServiceMsp.dll";
            }
        }

        /// <summary>
        /// Software related constants and entities.
        /// </summary>
        public class SrePluginInfo
        {
            /// <summary>
            /// SRE Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name
                public const string PluginName = "SreDiagnostics plugin";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // SRE plugin guid. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{F88D97AD-D8D2-4103-9688-3B857D027DB1}";
                // SRE plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Software diagnostic plugin using SRE module";
            }
            /// <summary>
            /// The SRE agent's values sit in a nested static Agent class because SrePluginInfo has
            /// no base class. Its service name contains a dot, which the other service names do
            /// not.
            /// </summary>
            public static class Agent
            {
                // GUID
                public const string AgentGuid = "{27F266D5-58F4-4D72-B26C-0AFDC963CF7C}";
                /// <summary>
                /// This is the SRE agent's own process mutex id, and it must not repeat any other
                /// agent's mutex id.
                /// </summary>
                public const string UserProcessMutexGuid = "{c3b023c4-5c63-4126-a1dd-04d5b27bd1cd}";

                // sre/software Diagnostics Service Name
                public const string ServiceName = "DordeTor.SoftwareDiagnosticsSubAgent";
            }
        }

        /// <summary>
        /// DataMigration Plugin related details.
        /// </summary>
        public class DataMigrationPluginInfo
        {
            /// <summary>
            /// DataMigration Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.12 Plugin Friendly name
                public const string PluginName = "DataMigration Plugin";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // DataMigration plugin guid. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{C81D5A92-9E69-445D-A311-515395FD9377}";
                // DataMigration plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Data Migration Plugin for DordeTor";
            }
            /// <summary>
            /// The DataMigration agent keeps its constants in a nested Agent class because
            /// DataMigrationPluginInfo has no base agent class.
            /// </summary>
            public static class Agent
            {
                // GUID
                public const string AgentGuid = "{FCB2FB0F-DEEF-4AFF-AF5A-40C6FCE89E31}";
                /// <summary>
                /// This is the DataMigration agent's process mutex id.
                /// </summary>
                public const string UserProcessMutexGuid = "{abf2703c-5c83-4bd6-bb15-52d89f65ebae}";

                // DataMigration Service Name
                public const string ServiceName = "DordeTorDataMigrationSubAgent";
            }
        }

        /// <summary>
        /// DriverUpdate Plugin related details.
        /// </summary>
        public class DriverUpdatePluginInfo : ServiceAgent
        {
            /// <summary>
            /// DriverUpdate Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "DriverUpdate Plugin";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // Plugin API version. PCC: 1.2.25 Version Number.
                public const string PluginApiVersion = "1.0";
                // DriverUpdate plugin guid. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{700222DB-F5CD-4FE7-BAFB-C30F3B6DD50B}";
                // DriverUpdate plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "DriverUpdate Plugin for DordeTor.";
                // DriverUpdate dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.DriverUpdate.dll";
            }
        }

        /// <summary>
        /// This class has Alert module related constants.
        /// </summary>
        public class AlertManagementInfo : ServiceAgent
        {
            /// <summary>
            /// Alert management plugin
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // AlertManagement plugin.
                public const string PluginName = "AlertManagement";
                //Unique ID of AlertManagement Plugin.
                public const string PluginId = "{D6F1BF9E-1A00-4774-916F-AB09476C07D9}";
                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // AlertManagement plugin description.
                public const string PluginDescription = "AlertManagement Plugin";
                // AlertManagement plugin dll.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.AlertManagement.dll";
                // Plugin API version. PCC: 1.2.25 Version Number.
                public const string PluginApiVersion = "1.0";
            }
        }

        /// <summary>
        /// Notification manager is hosted by ServiceAgent, so it inherits that agent's constants.
        /// </summary>
        public class NotificationManagerPluginInfo : PluginsInformation.ServiceAgent
        {
            // PCC, 4.16
            /// <summary>
            /// Notification Manager Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Notification Manager. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "NotificationManager";
                //Unique ID: GUID for NotificationManager plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{403AE8A6-016E-47CE-BEF7-CDD2FE571A5D}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // Notification Manager plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Notification Manager Plugin";
                // Notification Manager plugin dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Notification.dll";
            }
        }

        /// <summary>
        /// Technician toolkit related constants and entities.
        /// </summary>
        public class TechnicianToolkitInfo
        {
            /// <summary>
            /// TechnicianToolkit Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "TechnicianToolkit Plugin";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // TechnicianToolkit plugin guid.PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{c1460129-1a6a-42c8-bf25-ec431efe0a47}";
                // TechnicianToolkit plugin description.PCC: 1.2.13 File Description
                public const string PluginDescription = "TechnicianToolkit Plugin";
            }

            /// <summary>
            /// The TechnicianToolkit agent has a nested Agent class and no base class, and unlike
            /// the other nested Agent classes it has no comments on its constants.
            /// </summary>
            public static class Agent
            {
                /// <summary>
                /// This is the id of the TechnicianToolkit sub-agent.
                /// </summary>
                public const string AgentGuid = "{7F007FF3-DD97-4648-9BE9-C2D82D2B84CE}";
                /// <summary>
                /// This is the TechnicianToolkit sub-agent's process mutex id.
                /// </summary>
                public const string UserProcessMutexGuid = "{f9a237f5-09ad-47f8-9145-f07e7d4caa10}";

                /// <summary>
                /// This is the TechnicianToolkit sub-agent's service name. The spelling is ToolKit,
                /// with a capital K, and it must match the installed service name exactly.
                /// </summary>
                public const string ServiceName = "DordeTorTechnicianToolKitSubAgent";
            }
        }

        /// <summary>
        /// ScheduleScan schedule preferences
        /// </summary>
        public class ScheduleScanInfo : PluginsInformation.ServiceAgent
        {
            /// <summary>
            /// ScheduleScan Plugin
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // ScheduleScan plugin.
                public const string PluginName = "ScheduleScan";
                //Unique ID of ScheduleScan Plugin.
                public const string PluginId = "{0111557f-979c-461d-aad5-324393d2be06}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // ScheduleScan plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "ScheduleScan Plugin";

                // ScheduleScan plugin dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.ScheduleScan.dll";
            }
        }


        /// <summary>
        /// Scheduler preferences
        /// </summary>
        public class SchdulerPluginInfo : ServiceAgent
        {
            /// <summary>
            /// Scheduler Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Scheduler plugin.
                public const string PluginName = "Scheduler Plugin";
                //Unique ID of Scheduler Plugin.
                public const string PluginId = "{07102f67-1231-47ea-81d1-e954ae73a8f9}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // Scheduler plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "Scheduler Plugin for DordeTor";

                // Scheduler plugin dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Scheduler.dll";
            }
        }
        
        /// <summary>
        /// Dordetor esupport plugin
        /// </summary>
        public class EsupportInfo : ServiceAgent
        {
            /// <summary>
            /// Dordetor esupport Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "DordeTorEsupport Plugin";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{f5be3b5e-6206-49cc-a7ee-c3e06f076ab2}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // PCC: 1.2.13 File Description
                public const string PluginDescription = "DordeTor Esupport plugin  to host the service for esupport in DordeTor.";
                // dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Esupport.dll";
            }
        }

        /// <summary>
        /// DordeTor Iot sub plugin
        /// </summary>
        public class IotPluginInfo : ServiceAgent
        {
            /// <summary>
            /// IotRemoteAction Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // IotRemote plugin.
                public const string PluginName = "Iot plugin";
                //Unique ID of IotRemote Plugin.
                public const string PluginId = "{E7BB762A-6D6E-49BD-BBB8-14A8151288E9}";

                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";

                // IotRemoteAction plugin description. PCC: 1.2.13 File Description
                public const string PluginDescription = "IotRemoteAction Plugin for DordeTor";

                // Plugin wild card. PCC: File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Iot.dll";
            }
        }

        /// <summary>
        /// Dordetor Self Diagnosis plugin
        /// </summary>
        public class SelfDiagnosisInfo
        {
            /// <summary>
            /// Dordetor Self Diagnosis Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "SelfDiagnosis plugin";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{05C06C3D-83E9-4466-A106-6C08CA42EA1C}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // PCC: 1.2.13 File Description
                public const string PluginDescription = "Self Diagnosis plugin to check DordeTor health";
                // dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.SelfDiagnosis.dll";
            }
        }

        /// <summary>
        /// This class contains details of the WMI plugin.
        /// </summary>
        public class WmiInfo : PluginsInformation.ServiceAgent
        {           
            /// <summary>
            /// WMI Plugin Details.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "WMI Plugin";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{5bfbe09c-ee22-4775-99bd-784a5cacb868}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // WMI plugin description.
                public const string PluginDescription = "Windows Management Instrumentation Plugin for DordeTor";
                // WMI dll.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.Wmi.dll";
            }
        }

        /// <summary>
        /// This class contains details of the ClientProxyApi plugin.
        /// </summary>
        public class ClientProxyApi : ServiceAgent
        {
            /// <summary>
            /// ClientProxyApi Plugin Details.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "ClientProxyApi Plugin";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{e94e0a47-afd9-411a-b95b-7e3c7e42dabb}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // ClientProxyApi plugin description.
                public const string PluginDescription = "Client API Plugin for DordeTor";
                // ClientProxyApi dll.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.ProxyApi.dll";
            }
        }

        /// <summary>
        /// CrmHelper plugin module related constants and entities.
        /// </summary>
        public class CrmHelperPluginInfo : ServiceAgent {
            /// <summary>
            /// CRM backend services plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                /// <summary>
                /// CrmHelper derives from ServiceAgent and not from CentralResourceManagerAgent. So
                /// despite its name, it is hosted by the DordeTor sub-agent and not by the CRM
                /// service.
                /// </summary>
                public const string PluginName = "CrmHelper Plugin";
                /// <summary>
                /// This is the CrmHelper plugin's unique id.
                /// </summary>
                public const string PluginId = "{594d4321-9b38-4603-a1b7-66dc5486bbe0}";
                /// <summary>
                /// This is the CrmHelper product version.
                /// </summary>
                public const string Version = "1.0";
                /// <summary>
                /// This is the CrmHelper description.
                /// </summary>
                public const string PluginDescription = "CrmHelper plugin for Commercial.";
                /// <summary>
                /// This is the CrmHelper library file name.
                /// </summary>
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.CrmHelper.dll";
            }
        }

        /// <summary>
        /// Dordetor Data Sanitization plugin
        /// </summary>
        public class DataSanitizationPluginInfo
        {
            #region Public Types

            /// <summary>
            /// Dordetor Data Sanitization Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                /// <summary>
                /// DataSanitizationPluginInfo has no base class, so its host agent is described by
                /// the nested Agent class below.
                /// </summary>
                public const string PluginName = "Data Sanitization Plugin";
                /// <summary>
                /// This is the Data Sanitization plugin's unique id.
                /// </summary>
                public const string PluginId = "{2b5e9703-eaec-44de-8625-0ff6438ffb66}";
                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // PCC: 1.2.13 File Description
                public const string PluginDescription = "Data Sanitization Plugin for Commercial.";
                // dll. PCC: 1.2.16 File Name.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.DataSanitization.dll";
            }

            /// <summary>
            /// Reusable general constants for Data Sanitization Plugin.
            /// </summary>
            public static class Agent
            {
                // GUID
                public const string AgentGuid = "{E3807A2A-73C8-444D-A5BE-6E349BCB4161}";
                /// <summary>
                /// This is the Data Sanitization agent's process mutex id. The Agent class also
                /// repeats the library file name in PluginDllName, which must stay equal to
                /// Plugin.WildCard.
                /// </summary>
                public const string UserProcessMutexGuid = "{6FB76772-137A-4DA5-AE92-ECECA340A74C}";

                // PCC: 4.16 Service Name.
                public const string ServiceName = "DordeTorDataSanitizationSubAgent";

                // PCC: 4.18 Product name
                public const string ProductName = "DordeTorDataSanitizationSubAgent";

                // PCC path variables
                public const string PluginDllName = "Torritix.DordeTor.Client.Plugin.DataSanitization.dll";
            }

            #endregion
        }

        /// <summary>
        /// This class has DordeTorRemediation module related constants.
        /// </summary>
        public class DordeTorRemediationManagerPluginInfo : ServiceAgent
        {
            /// <summary>
            /// DordeTor Remediation plugin
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                //DordeTorRemediationManager plugin.
                public const string PluginName = "DordeTorRemediationManager";
                //Unique ID of DordeTorRemediationManager Plugin.
                public const string PluginId = "{A3E2D1F6-24BA-42B0-B57E-E2352A888E3E}";
                // Plugin version. PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // DordeTorRemediationManager plugin description.
                public const string PluginDescription = "DordeTorRemediation Manager Plugin";
                // DordeTorRemediationManager plugin dll.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.DordeTorRemediation.dll";
            }
        }
        /// <summary>
        /// Tpm Helper Plugin related details.
        /// </summary>
        public class TpmHelperPluginInfo : ServiceAgent
        {
            /// <summary>
            /// TpmHelper Plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                // Plugin name. PCC: 1.2.15 Plugin Friendly name
                public const string PluginName = "TpmHelper";
                // PluginID is unique ID given for plugin. PCC: 1.2.20 Universal Unique ID
                public const string PluginId = "{C042327F-B84D-4318-B260-521B603D13EB}";
                // PCC: 1.2.1 Product Version.
                public const string Version = "1.0";
                // TpmHelper plugin description.
                public const string PluginDescription = "TpmHelper Plugin for DordeTor";
                // TpmHelper dll.
                public const string WildCard = "Torritix.DordeTor.Client.Plugin.TpmHelper.dll";
            }
        }

        /// <summary>
        /// CRM services plugin module related constants and entities.
        /// ServiceAgent
        /// </summary>
        public class CentralResourceManagerAgent
        {
            // GUID
            public const string AgentGuid = "{28EACD6F-07B9-4439-9EA5-07AD95BFE0C6}";
            /// <summary>
            /// This is the CRM service's process mutex id. It is inherited by the CrmUi,
            /// CrmCoreService and CrmMessageController plugin classes.
            /// </summary>
            public const string UserProcessMutexGuid = "{424592A1-F35C-4001-8144-9123AD145D3C}";

            // PCC: 4.16 Service Name.
            public const string ServiceName = "CentralResourceManagerService";

            // PCC: 4.18 Product name
            public const string ProductName = "CentralResourceManagerService";

            /// <summary>
            /// The protected constructor makes CentralResourceManagerAgent a base for the CRM
            /// plugin-info classes only. Those classes inherit this service's GUID, mutex and
            /// names.
            /// </summary>
            protected CentralResourceManagerAgent()
            {
            }
        }

        /// <summary>
        /// CRM UI plugin module.
        /// </summary>
        public class CrmUiPluginInfo : PluginsInformation.CentralResourceManagerAgent
        {
            /// <summary>
            /// CRM UI plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                /// <summary>
                /// CRM plugins use the Torritix.CentralResourceManager.Plugins library namespace
                /// and not the DordeTor.Client.Plugin one.
                /// </summary>
                public const string PluginName = "CrmUi Plugin";
                /// <summary>
                /// This is the CrmUi plugin's unique id.
                /// </summary>
                public const string PluginId = "{9BEB2F0E-1ECD-4786-952F-959111522846}";
                /// <summary>
                /// This is the CrmUi product version.
                /// </summary>
                public const string Version = "1.0";
                /// <summary>
                /// This is the CrmUi description.
                /// </summary>
                public const string PluginDescription = "CrmUi plugin for Commercial.";
                /// <summary>
                /// This is the CrmUi library file name.
                /// </summary>
                public const string WildCard = "Torritix.CentralResourceManager.Plugins.UICore.dll";
            }
        }

        /// <summary>
        /// SA CoreService plugin module to connect SA services with CrmAgent
        /// </summary>
        public class CrmCoreServicePluginInfo : PluginsInformation.CentralResourceManagerAgent
        {
            /// <summary>
            /// CrmCoreService plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                /// <summary>
                /// CrmCoreService is hosted by CentralResourceManagerAgent.
                /// </summary>
                public const string PluginName = "CrmCoreService Plugin";
                /// <summary>
                /// This is the CrmCoreService plugin's unique id.
                /// </summary>
                public const string PluginId = "{5A59E061-A07D-4090-AB43-E1F591BB96A5}";
                /// <summary>
                /// This is the CrmCoreService product version.
                /// </summary>
                public const string Version = "1.0";
                /// <summary>
                /// This is the CrmCoreService description.
                /// </summary>
                public const string PluginDescription = "CrmCoreService plugin for Commercial.";
                /// <summary>
                /// This is the CrmCoreService library file name.
                /// </summary>
                public const string WildCard = "Torritix.CentralResourceManager.Plugins.CoreService.dll";
            }
        }

        /// <summary>
        /// Crm MessageController plugin module.
        /// </summary>
        public class CrmMessageControllerPluginInfo : PluginsInformation.CentralResourceManagerAgent
        {
            /// <summary>
            /// CrmMessageController plugin.
            /// </summary>
            public class Plugin : BasePluginInfo
            {
                /// <summary>
                /// CrmMessageController is hosted by CentralResourceManagerAgent.
                /// </summary>
                public const string PluginName = "CrmMessageController Plugin";
                /// <summary>
                /// This is the CrmMessageController plugin's unique id.
                /// </summary>
                public const string PluginId = "{7DEB3749-78E2-468A-B39E-83AD24C46220}";
                /// <summary>
                /// This is the CrmMessageController product version.
                /// </summary>
                public const string Version = "1.0";
                /// <summary>
                /// This is the CrmMessageController description.
                /// </summary>
                public const string PluginDescription = "CrmMessageController plugin for Commercial.";
                /// <summary>
                /// This is the CrmMessageController library file name.
                /// </summary>
                public const string WildCard = "Torritix.CentralResourceManager.Plugins.MessageController.dll";
            }
        }
    }
}
