/*
 * Receives a primary action status tagged with the reporting plugin's GUID.
 */
using System;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IPrimaryActionCallback
    {
        void ReportStatus(Guid pluginGuid, PrimaryActionStatus primaryActionStatus);
    }
}
