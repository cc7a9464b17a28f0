/*
 * Passes produced items to registered consumers; adding and removing a consumer each return a
 * bool.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IProducer<T> where T : class
    {
        string Name { get; }
        bool AddConsumer(IConsumer<T> consumer);
        bool RemoveConsumer(IConsumer<T> consumer);
        void Produce(T item);
    }
}
