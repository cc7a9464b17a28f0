/*
 * Holds a VerifierOption value that can be read, replaced, added to, removed from, tested or
 * reset, and is exposed as ISigningVerifier.Options.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IVerifierOptions
    {
        VerifierOption Value { get; set; }
        VerifierOption Get();

        void Set(VerifierOption value);

        void Add(VerifierOption value);
        void Remove(VerifierOption value);

        bool Contains(VerifierOption value);
        void Reset();
    }
}
