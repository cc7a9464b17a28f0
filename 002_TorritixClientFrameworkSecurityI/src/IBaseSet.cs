/*
 * Provides the count, clear and emptiness test that the certificate, hash and string sets all
 * inherit.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IBaseSet
    {
        int Count { get; }
        void Clear();
        bool IsEmpty();
    }
}
