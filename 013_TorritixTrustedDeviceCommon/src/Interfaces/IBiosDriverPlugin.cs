/*
 * Plugin contract for driver-side BIOS work: producing verification results from server responses,
 * and capturing a BIOS image into an image store.
 */
using System;
using System.Threading;
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosDriverPlugin : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        /// <summary>
        /// Cancellation is optional; the default token never cancels.
        /// </summary>
        BiosResultsList GetBiosResults(IBiosInformationResponseList biosInfoRspList, string imageId, string biosVersion,
            string serviceTag, string hardwareId, string additionalAuthData, string pem, string nonce,
            CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Takes a store and an ImageCaptured handler, and also returns the capture's event args.
        /// </summary>
        ImageCapturedEventArgs CaptureImage(ulong biosStartAddress, IImageStore imageStore,
            EventHandler<ImageCapturedEventArgs> onImageCaptured);
    }
}
