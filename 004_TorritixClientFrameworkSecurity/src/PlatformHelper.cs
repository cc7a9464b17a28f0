/*
 * Provides one lazily created platform helper for the assembly; on Windows it answers whether the
 * current user is in the built-in Administrator role, by checking the principal of the current
 * Windows identity.
 */
using System;
using System.Security.Principal;
using System.Runtime.Versioning;


#pragma warning disable CA1418 // Valid platforms differ from valid platforms of type

namespace Torritix.Client.Framework.Security
{
    internal static class PlatformHelper
    {
        private static readonly object _sync = new object();
        private static IPlatformHelper _instance = null;
        
        /// <summary>
        /// The lock on _sync lets concurrent first calls build only one instance. On a non-Windows
        /// system nothing is stored, so every call throws NotImplementedException again.
        /// </summary>
        public static IPlatformHelper Instance 
        {
            get
            {
                lock (_sync)
                {
                    if (null == _instance)
                    {
                        if (OperatingSystem.IsWindows())
                        {
                            _instance = new WindowsPlatformHelper();
                        }
                        else
                        {
                            throw new NotImplementedException("Failed to create platform helper - operating system unknown");
                        }
                    }
                }
               
                return _instance;
            }
        }

        [SupportedOSPlatform("windows")]
        private class WindowsPlatformHelper : IPlatformHelper
        {
            public bool IsElevated()
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent()); 
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
