/*
 * Internal contract for getting an event queue in one call. The parameters cover whether creation
 * is allowed, the key length and name, record length, queue identity, queue name and retention
 * days.
 */
using System;
using System.Collections.Concurrent;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.Sel.Interfaces;
using Torritix.TrustedDevice.SelCrypt.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.DataModel;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    internal interface IEventQueueHelper
    {
        IEventQueue OpenOrCreateEventQueue(IEventQueueController eventLogManager, IPrimaryAction primaryAction, ISecureStorage secureStorage, ILogHelper logHelper, bool allowCreate, int keyLength, string keyName, int recordLength, Guid queueId, string queueName, uint retentionPeriodInDays);
    }
}
