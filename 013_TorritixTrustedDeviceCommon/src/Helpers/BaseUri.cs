/*
 * Picks the backend server in the constructor, and GetServer returns that same instance
 * afterwards. The host index comes from the override or from the 64-bit registry view. The API
 * selector comes from the registry, and only when no override is given. An out-of-range index or
 * an undefined selector falls back to its default. The selector then decides which server class
 * wraps the chosen host name.
 */
using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.Interfaces;
using Microsoft.Win32;

namespace Torritix.TrustedDevice.Common.Helpers
{
    public class BaseUri : IBaseUri
    {
        private const string BiosBaseUriRegistryKeyName = "BaseUri";
        private const string BiosApiSelectorRegistryKeyName = "ApiSelector";
        private static readonly string BiosBaseUriRegistryKeyPath = RegistryConstants.TrustedDevice;

        private const int DefaultBaseUriListIndex = 0;
        private const int DefaultApiSelector = 1;

        /// <summary>
        /// The registry or override index selects an entry here, so reordering the list changes
        /// what each stored index means. Index 0 is the default.
        /// </summary>
        private static readonly List<string> BaseUris = new List<string> {
            "devicesecurity.example",
            "bios-dev.example",
            "bios-test.example",
            "bios-staging.example"
        };

        public int? IndexOverride { private get; set; }

        public BaseUri(ILogHelper logHelper = null, int? indexOverride = null)
        {
            IndexOverride = indexOverride;
            int indexSet = DefaultBaseUriListIndex;
            int apiStyleCode = DefaultApiSelector;

            try
            {
                // An override skips the registry completely, so the API selector keeps its default
                // of 1.
                if (IndexOverride != null)
                {
                    indexSet = (int)IndexOverride;
                }
                else
                {
                    using (var registry = RegistryAccess.Factory.OpenKey(BiosBaseUriRegistryKeyPath, RegistryView.Registry64))
                    {
                        indexSet = registry.QueryValue(BiosBaseUriRegistryKeyName, DefaultBaseUriListIndex);
                        apiStyleCode = registry.QueryValue(BiosApiSelectorRegistryKeyName, DefaultApiSelector);
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                /*
                 * swallow exceptions in the name of step down architecture
                 */
            }
            catch (RegistryValueTypeException e)
            {
                // Any value read before the throw is kept. For example, if the index read succeeds
                // and the selector read throws, the index from the registry is still used.
                logHelper?.LogException("Registry Value was of the wrong type", e);
            }

            // With four entries, a stored index of 4 or -1 becomes 0.
            if (indexSet < 0 || indexSet >= BaseUris.Count)
            {
                indexSet = DefaultBaseUriListIndex;
            }

            var isDefinedApiStyleCode = Enum.IsDefined(typeof(ApiStyleCodes), apiStyleCode);

            if(isDefinedApiStyleCode == false)
            {
                apiStyleCode = DefaultApiSelector;
            }

            // parse integer into enumeration type
            object selectedApiStyleCode = Enum.ToObject(typeof(ApiStyleCodes), apiStyleCode);

            if (selectedApiStyleCode is ApiStyleCodes)
            {
                // A selector that matches neither case leaves BVServer null.
                // BiosAgentConfig.Validate then returns false.
                switch ((ApiStyleCodes)selectedApiStyleCode)
                {
                        case ApiStyleCodes.UseServiceAndApiHostNames:
                        BVServer = new AwsBVServer(BaseUris[indexSet], logHelper, false);
                        break;

                        case ApiStyleCodes.FlatApi:
                        BVServer = new AzureBVServer(BaseUris[indexSet], logHelper, false);
                        break;
                }
            }
        }

        private IBVServer BVServer { get; }

        public IBVServer GetServer()
        {
            return BVServer;
        }
    }
}
