/*
 * An event, typed by an enum parameter, that serializes itself to a byte array.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISerializableEvent<TEnum> where TEnum : struct
    {
        byte[] Serialize();
    }
}
