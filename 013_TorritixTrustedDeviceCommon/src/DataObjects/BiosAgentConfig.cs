/*
 * Holds the run settings for a BIOS agent, with the server chosen once in the constructor by
 * BaseUri from the given log helper. Reset clears only the mode flags. Validate checks that the
 * object is usable: a server is present, any OverrideUrl is a valid http or https address, and a
 * nonce has been set.
 */
using Torritix.TrustedDevice.Common.Helpers;
using Torritix.TrustedDevice.Common.Interfaces;
using System;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    public class BiosAgentConfig : IBiosAgentConfig
    {
        public bool Run { get; set; }

        public IBVServer BVServer { get; }

        public bool UseHttp { get; set; }

        public string OverrideUrl { get; set; }

        public bool Headless { get; set; }

        public string NonceString { get; set; }
        public bool Debug { get; set; }

        public bool SetBreakpoint { get; set; }

        public bool Validate()
        {
            if (BVServer == null)
                return false;

            if (!string.IsNullOrWhiteSpace(OverrideUrl))
            {
                Uri uri;
                if (!Uri.TryCreate(OverrideUrl, UriKind.Absolute, out uri)
                    || uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                    return false;
            }

            // The constructor sets this to null, so Validate returns false until a caller sets a
            // nonce. An empty string passes.
            if (NonceString == null)
                return false;

            return true;
        }

        public BiosAgentConfig(ILogHelper logHelper)
        {
            NonceString = null;
            BaseUri baseUri = new BaseUri(logHelper);
            BVServer = baseUri.GetServer();
            Run = true;
            // Reset leaves Run, NonceString and SetBreakpoint as they are.
            Reset();
        }

        public void Reset()
        {
            UseHttp = false;
            OverrideUrl = null;
            Headless = false;
            Debug = false;
        }
    }
}
