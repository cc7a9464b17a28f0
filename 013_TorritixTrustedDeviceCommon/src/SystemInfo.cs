/*
 * Reports whether the current Windows identity belongs to the built-in Administrators role.
 */
using System.Security.Principal;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// Common System Information
    /// </summary>
    public class SystemInfo
    {
        public static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }

}
