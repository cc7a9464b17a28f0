/*
 * Turns enum-typed events into bytes and back; GetEventType also outputs the byte size of the
 * event type it read.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    interface IEventSerializer<TEnum> where TEnum : struct
    {
        byte[] SerializeEvent(ISerializableEvent<TEnum> imageStoreEvent);
        Tuple<TEnum, ISerializableEvent<TEnum>> Deserialize(byte[] data);
        TEnum GetEventType(byte[] data, out int eventTypeSize);
    }
}
