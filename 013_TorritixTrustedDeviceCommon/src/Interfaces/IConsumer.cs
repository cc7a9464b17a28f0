/*
 * Consumes reference-type items; being contravariant, an IConsumer<Base> serves where
 * IConsumer<Derived> is expected.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IConsumer<in T> where T : class
    {
        string Name { get; }
        void Consume(T item);
    }
}
