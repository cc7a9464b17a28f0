/*
 * Hands back a new ThreadHelper on each call, typed only as IThreadHelper.
 */
using Torritix.TrustedDevice.Common.Helpers;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Factory
{
    internal class ThreadHelperFactory : IThreadHelperFactory
    {
        public IThreadHelper CreateThreadHelper()
        {
            return new ThreadHelper();
        }
    }
}
