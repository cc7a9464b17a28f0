// Stands in for DCF.Common.TrustedDeviceManagerEventArgs, the event data the trusted-device plug-in
// manager raises; this code only names it in a delegate.
using System;

namespace DCF.Common
{
    public class TrustedDeviceManagerEventArgs : EventArgs
    {
    }
}
