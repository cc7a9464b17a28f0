using DCF.Common;
using wscapiimp;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Interface to the WscProductList factory object
    /// </summary>
    public interface IWscProductListFactory
    {
        /// <summary>
        /// Create the an instance of WscProductList
        /// </summary>
        /// <returns>WscProductList instance</returns>
        IWSCProductList Create(ILogHelper logHelper);
    }
}
